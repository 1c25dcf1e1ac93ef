/*
 * Awards blocks from a weighted table. Every entry flagged ShouldAlwaysDrop is granted, and one
 * other entry is picked at random by weight. The event list is used while a matching season is
 * active, and the normal list otherwise. Each award goes through the mob drop system and plays a
 * pop animation at this object's viewport position.
 */
using System.Collections.Generic;
using UnityEngine;

public class BlockAwardHelper : MonoBehaviour
{
    public List<BlockIndexQuantityMap> blockTypeAward;
    public bool shouldAwardCurrencyDuringEvent;
    public List<BlockIndexQuantityMap> eventBlockTypeAward;
    public List<SpecialEvent> eventAffinities;

    public void AwardBlock(int amount)
    {
        int totalWeight = 0;
        var blocksToAward = GetBlockRewards();
        if(blocksToAward == null || blocksToAward.Count <= 0) { return; }
        foreach (BlockIndexQuantityMap blockIndexWeightMap in blocksToAward)
        {
            if (blockIndexWeightMap.ShouldAlwaysDrop) { continue; }
            totalWeight += blockIndexWeightMap.Weight;
        }

        // Next excludes its upper bound. With weights 3 and 1 the score runs from 0 to 3: scores 0
        // to 2 pick the first entry, and 3 falls through, drops by 3 to 0, and picks the second.
        int weightedScore = ResourceManager.rand.Next(0, totalWeight);

        bool rewardFound = false;
        foreach (BlockIndexQuantityMap blockIndexWeightMap in blocksToAward)
        {
            if(!blockIndexWeightMap.ShouldAlwaysDrop)
            {
                if (rewardFound) { continue; }
                if (weightedScore < blockIndexWeightMap.Weight)
                {
                    rewardFound = true;
                }
                else
                {
                    weightedScore -= blockIndexWeightMap.Weight;
                    continue;
                }
            }

            int awardedAmount = MobControllerNew.AwardBlocksFromMob(blockIndexWeightMap.BlockIndexToUse, amount, blockIndexWeightMap.SkipMobDropAdder);
            Vector2 popAnimationWorldPos = CameraController.GetCameraOfType(CameraController.CameraType.Main).WorldToViewportPoint(this.transform.position);
            MobControllerNew.BlockDropAnimation(blockIndexWeightMap.BlockIndexToUse, awardedAmount, popAnimationWorldPos);
        }
    }

    public List<BlockIndexQuantityMap> GetBlockRewards()
    {
        // Returns the event list only when this flag is set and the active season matches one of
        // eventAffinities.
        if(shouldAwardCurrencyDuringEvent)
        {
            foreach(var affinity in eventAffinities)
            {
                if(EventController.ACTIVE_SEASON == affinity)
                {
                    return eventBlockTypeAward;
                }
            }

            return blockTypeAward;
        }

        return blockTypeAward;
    }
}
