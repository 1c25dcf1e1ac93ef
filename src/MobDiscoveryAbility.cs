/*
 * Summons mobs when the ability activates. A successful base activation starts a weighted draw,
 * without replacement, of up to three mob types from the mob controller's full data table. Each
 * drawn type is then summoned in the quantity given by the AdditionalMob stat of the current
 * calculated level. The constructor sets the icon, a 0.25 duration, the rarity, the localization
 * and the per-level stat table that the summon step reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class MobDiscoveryAbility : Ability
{
    public MobDiscoveryAbility(int baseCoolDownDuration, AbilityType abilityTypeToSet) : base(baseCoolDownDuration, abilityTypeToSet)
    {
        AbilityIcon = Resources.Load<Sprite>(AbilityIconPathPrefix + CurrentAbility);
        Duration = .25f; 
        BaseDuration = .25f;
        StackableUsageLevel = 0;
        Rarity = Rarity.Legendary;

        PopulateLocalization(); //This needs to remain last        

        SetMaxLevel(10);

        // Each entry maps a level to its AdditionalMob count and a second value passed to
        // AbilityLevelStruct. AdditionalMob rises by 2 per level, from 1 at level 1 to 29 at level
        // 15.
        AbilityLevelCollection = new Dictionary<int, AbilityLevelStruct>{
            {1, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 1} }, 1)},
            {2, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 3} }, 2)},
            {3, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 5} }, 4)},
            {4, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 7} }, 10)},
            {5, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 9} }, 20)},
            {6, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 11} }, 40)},
            {7, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 13} }, 60)},
            {8, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 15} }, 100)},
            {9, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 17} }, 200)},
            {10, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 19} }, 400)},
            {11, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 21} }, 800)},
            {12, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 23} }, 1500)},
            {13, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 25} }, 3000)},
            {14, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 27} }, 6000)},
            {15, new AbilityLevelStruct(new Dictionary<AbilityStatType, float>{ {AbilityStatType.AdditionalMob, 29}}, 12000)},
        };
    }

    public override bool ActivateAbility(bool force = false)
    {
        // Mobs are rolled only when the base activation reports success, and that same result goes
        // back to the caller.
        bool toReturn = base.ActivateAbility(force);
        if(toReturn)
        {
            RollRandomMob();
        }
        
        
        return toReturn;
    }

    private void RollRandomMob()
    {
        // totalWeight always holds the summed weight of the mobs still in the pool, so each roll
        // falls inside the remaining weights.
        int totalWeight = 0;
        int roll;

        Dictionary<MobType, MobData> _mobDataTable = MobControllerNew.GetAllMobData();
        List<MobData> _mobsToCheck = new List<MobData>();
        List<MobType> _mobsToSummonTypes = new List<MobType>();
        MobData _mobDataToSummon = null;

        // The pool starts with every mob in the table. Its weights are summed once here and
        // reduced as mobs are drawn.
        foreach (MobData md in _mobDataTable.Values)
        {
            totalWeight += md.CurrentMobWeight;
            _mobsToCheck.Add(md);
        }

        // Three rounds of weighted selection. Removing each pick from the pool keeps the drawn
        // types distinct.
        for(int i = 0; i < 3; i++)
        {
            _mobDataToSummon = null;
            // Next excludes its upper bound, so roll runs from 0 to totalWeight - 1. If the
            // remaining weight is 0, Next(0, 0) returns 0, no weight-0 mob passes roll < weight,
            // and the round picks nothing.
            roll = ResourceManager.rand.Next(0, (totalWeight));
            foreach (MobData currentMD in _mobsToCheck)
            {
                // Walks the pool, subtracting each weight until the roll falls inside one. With
                // weights 5, 3 and 2 (total 10), a roll of 6 skips the first (6 >= 5, roll becomes
                // 1) and picks the second (1 < 3).
                if (roll < currentMD.CurrentMobWeight)
                {
                    _mobDataToSummon = currentMD;
                    _mobsToSummonTypes.Add(currentMD.MobType);
                    break;
                }
                else
                {
                    roll -= currentMD.CurrentMobWeight;
                }
            }

            // A round that finds nothing removes nothing.
            if (_mobDataToSummon != null)
            {
                // Dropping the pick and its weight keeps totalWeight equal to the pool's sum for
                // the next round.
                _mobsToCheck.Remove(_mobDataToSummon);
                totalWeight -= _mobDataToSummon.CurrentMobWeight;
            }
        }
        
        // Each drawn mob is summoned as many times as the AdditionalMob value of the current level.
        int currentLevel = GetCalculatedLevel();
        // Stays 0 if the level's stats have no AdditionalMob entry, in which case every drawn type
        // is passed a quantity of 0. The cast truncates, though the table holds only whole values.
        int additionalMobToCount = 0;
        foreach (KeyValuePair<AbilityStatType, float> pair in GetAbilityLevelStructForLevel(currentLevel).AbilityStat)
        {
            if (pair.Key == AbilityStatType.AdditionalMob) additionalMobToCount = (int)pair.Value;
        }

        // A type enters the list only in the round it is drawn, so the list holds at most three
        // distinct types.
        foreach (MobType mobType in _mobsToSummonTypes) StartEffectForMob(mobType, additionalMobToCount);
        return;

    }

    /// <summary>
    /// Forwards straight to the mob controller. The quantity defaults to 1 for callers outside the
    /// roll.
    /// </summary>
    public void StartEffectForMob(MobType mobToSummon, int quantity = 1)
    {
        MobControllerNew.SummonMob(mobToSummon, quantity);
    }
}
