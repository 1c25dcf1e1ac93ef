/*
 * Summons a configured boss type through the boss controller singleton.
 */
using UnityEngine;

public class BossSummonHelper : MonoBehaviour
{
    public BossType bossTypeToSummon;

    public void SummonBoss()
    {
        BossControllerNew.Instance.summonBoss(bossTypeToSummon, true);
    }
}
