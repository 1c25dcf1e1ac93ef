/*
 * While this object exists, defeated mobs trigger the next creep in a chain: creep (or a mob that
 * replaces creep) summons iron, iron summons gold, and gold summons diamond. The handler is
 * attached in Start and detached in OnDestroy.
 */
using UnityEngine;
using static MobControllerNew;

public class DominatingDeviceOfIronScript : MonoBehaviour
{
    public AudioClip IntroAudioClip;

    // Start is called before the first frame update
    void Start()
    {
        MobControllerNew.OnMobDefeated += CheckLastMobDefeated;
    }

    private void OnDestroy()
    {
        MobControllerNew.OnMobDefeated -= CheckLastMobDefeated;
    }

    private void CheckLastMobDefeated(MobType mobDefeated)
    {   
        MobData mobData = MobControllerNew.GetMobData(mobDefeated);
        // This test runs first, so any mob that matches it summons iron, even if it is iron or
        // gold.
        if ((mobData.MobType == MobType.Creep)|| mobData.MobsReplaced.Contains(MobType.Creep))
        {

            MobControllerNew.SummonMob(MobType.IronCreep);
            return;
        }

        if (mobDefeated == MobType.IronCreep)
        {
            MobControllerNew.SummonMob(MobType.GoldCreep);
            return;
        }

        if (mobDefeated == MobType.GoldCreep)
        {
            MobControllerNew.SummonMob(MobType.DiamondCreep);
            return;
        }
    }
}
