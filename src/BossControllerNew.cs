using System.Collections.Generic;
using UnityEngine;

/// <summary>The bosses that can be summoned: their rotation comes from the balance.</summary>
public class BossControllerNew : MonoBehaviour
{
    static List<BossType> bossRotation = new List<BossType>();

    /// <summary>Takes the boss rotation from the current balance.</summary>
    public static void UpdateBossList()
    {
        bossRotation = new List<BossType>(GameBalance.gameBalance.BossRotationDefault);
    }
}
