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

    // Mobs (issue 10)
    /// <summary>True while a boss fight runs; no mob is summoned then.</summary>
    public static bool BossActive;
    public static BossControllerNew Instance;
    /// <summary>The boss on screen, null when none.</summary>
    public GameObject currentBoss;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>The boss on screen, null when none.</summary>
    public GameObject GetCurrentBoss()
    {
        return currentBoss;
    }
}
