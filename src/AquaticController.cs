/*
 * Runs fishing-rod progression from per-part levels in GameData.fishRodLevelArray, indexed by the
 * FishRodPart value, which every method here reads and UpgradePart increments. Upgrade costs grow
 * geometrically from partBaseCost. The Speed level shortens the wait between catches, and the
 * summed level of all parts scales the experience of each catch. Each part's level maps to a
 * graphic tier through graphicLevelsDefinitions. A catch picks among the fish whose drop
 * requirements currently pass, taken from event data during the matching season.
 */
using System.Collections.Generic;
using Fentetix;
using UnityEngine;

public class AquaticController : M8.SingletonBehaviour<AquaticController>
{
    /// <summary>
    /// Values index fishRodLevelArray by their int value, so this order must match that array's
    /// layout.
    /// </summary>
    public enum FishRodPart
    {
        Rod,Reel,Hook,Speed, Luck
    }

    public class FishReward
    {
        public BlockIndex fishBlock;
        public int FishExpEarned;
    }

    public System.Action OnFishingRodPartUpgraded;
    /// <summary>
    /// Ascending level thresholds per part; a part's graphic tier is the index of the last
    /// threshold its level has reached. Speed has no entry, so its graphic tier is always 0.
    /// </summary>
    public Dictionary<FishRodPart,List<int>> graphicLevelsDefinitions = new Dictionary<FishRodPart, List<int>>(){
        {FishRodPart.Hook,new List<int>(){5,10,20,50,150,200,300,400,500}},
        {FishRodPart.Rod,new List<int>(){5,10,20,50,150,200,300,400,500}},
        {FishRodPart.Reel,new List<int>(){5,10,20,50,150,200,300,400,500}},
        {FishRodPart.Luck,new List<int>(){5,10,20,50,150,200,300,400,500}}
    };

    /// <summary>
    /// GetCostForPartAndLevel indexes this directly, so a part missing here would throw
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<FishRodPart, float> partBaseCost = new Dictionary<FishRodPart, float>()
    {
        {FishRodPart.Rod,20},
        {FishRodPart.Reel,15},
        {FishRodPart.Hook,5},
        {FishRodPart.Luck,10},
        {FishRodPart.Speed,3}
    };

    /// <summary>
    /// Re-evaluated on each access: event data while the NetherAquatic season is active, the
    /// default AquaticData otherwise.
    /// </summary>
    public AquaticData aquaticDataToUse
    {
        get
        {
            if (EventController.ACTIVE_SEASON == SpecialEvent.NetherAquatic)
            {
                return NetherAquaticData.Instance;
            }
            else
            {
                return ScriptableSingleton<AquaticData>.Instance;
            }
        }
    }

    protected override void OnInstanceInit()
    {
        base.OnInstanceInit();
    }

    public int GetCostForPartAndLevel(FishRodPart part, int level)
    {
        // Cost is base times the multiplier raised to the clamped level, truncated to int. With a
        // multiplier of 1.5, Hook (base 5) at level 2 costs 5 × 2.25 = 11.25, giving 11. Levels
        // above maxRodLevelCalculation cost the same as that maximum, and negative levels cost the
        // base.
        int clampedLevel = Mathf.Clamp(level, 0, GameBalance.gameBalance.maxRodLevelCalculation);
        return (int)(partBaseCost[part] * Mathf.Pow(GameBalance.gameBalance.baseMultiplierPartUpgradeCost, clampedLevel)); 
    }

    /*
     * get random fish reward from the fishdropricates with chance to reward greater rarity fish
     */
    public FishReward GetRandomFishReward(Record recordToIncrement)
    {
        List <AquaticData.FishDropRequirement> droppableFish = new List<AquaticData.FishDropRequirement>();

        // Only requirements whose CanDrop passes at this moment become candidates. At least one
        // must pass, since Random.Range(0, 0) gives 0 and indexing an empty list throws.
        foreach(AquaticData.FishDropRequirement fishDropReq in aquaticDataToUse.FishDropRequirements)
        {
            if (fishDropReq.CanDrop())
            {
                droppableFish.Add(fishDropReq);
            }
        }

        //Select their choice of fish type in the bundle (special)
        int randomNumber = UnityEngine.Random.Range(0, droppableFish.Count);

        FishReward fishReward = new FishReward();
        // The index is drawn uniformly, so each candidate is equally likely. Experience comes from
        // the rod level alone, not from the fish.
        fishReward.fishBlock = droppableFish[randomNumber].fishBlock;
        fishReward.FishExpEarned = GetFishExpForRodLevel();

        // Incremented on every catch, after the fish is chosen.
        RecordsController.IncrementRecord(recordToIncrement);

        return fishReward;
    }

    //**get fish exp multiplier based on total levels of upgrade
    public int GetFishExpForRodLevel()
    {
        // Totals every part, Speed and Luck included, with a floor of 5, so a new rod earns as if
        // it had five levels.
        int clampedLevel = GetTotalLevelOfRod();

        if (clampedLevel < 5)
        {
            clampedLevel = 5; // Force 
        }
        int baseValue = clampedLevel * GameBalance.gameBalance.fishRodMultiplierExp;

        if (baseValue == 0)
        {
            baseValue = GameBalance.gameBalance.fishRodMultiplierExp;
        }

        // Integer Random.Range excludes its upper bound, giving about ±5%. For example, total 12
        // with multiplier 10 gives 120, and the result lies between 114 and 125.
        return UnityEngine.Random.Range((int)(baseValue-baseValue*0.05f),(int)(baseValue+baseValue*0.05f));
    }

    public int GetSecondsToWait()
    {
        // Each Speed level removes one unit from the base wait. With a base of 30, Speed 12 gives
        // 18, and Speed 40 gives -10, which the floor below raises to 1.
        int waitTime = GameBalance.gameBalance.baseWaitTimeFishRod-GameData.fishRodLevelArray[(int)FishRodPart.Speed]; //delta time

        if (waitTime <= 0)
        {
            waitTime = 1; // Force 
        }
        return waitTime;
    }

    public int GetGraphicIndexLevelForPart(FishRodPart part, int level)
    {
        if (!graphicLevelsDefinitions.ContainsKey(part))
        {
            return 0;
        }

        List<int> levelDefinition = graphicLevelsDefinitions[part];
        int index = 0;
        
        // Stops at the first threshold above the level. Level 25 passes 5, 10 and 20 and stops at
        // 50, giving index 2. Levels under 10 give 0, and 500 or more gives 8.
        for (int i = 0; i < levelDefinition.Count; i++)
        {
            if (level < levelDefinition[i])
            {
                break;
            }
            index = i;
        }

        return index;
    }

    public int GetLevelOfPart(FishRodPart part)
    {
        return GameData.fishRodLevelArray[(int)part];
    }

    public void UpgradePart(FishRodPart fishPart)
    {
        GameData.fishRodLevelArray[(int)fishPart]++;

        RecordsController.IncrementRecord(Record.AquaticRodPartsUpgraded);

        // Listeners run after both the level and the record have changed, so they see the new
        // values.
        if (OnFishingRodPartUpgraded != null)
            OnFishingRodPartUpgraded();
    }

    public int GetTotalLevelOfRod()
    {
        int total=0;
        foreach (var lvl in GameData.fishRodLevelArray)
        {
            total += lvl;
        }

        return total;
    }
}
