/*
 * Adds one configured block to the block stack for each block break while active, optionally only
 * in one biome and only while the overheat stat is inside a range. StartCheckForBlockBreak
 * subscribes to OnBlockBreak and EndCheckForBlockBreak removes that subscription, and both clear
 * the stack first.
 */
using UnityEngine;

public class OverheatHelper : MonoBehaviour {
    public BlockData blockDataToSpawn;
    public bool shouldCheckForOverheat;
    public IntRange range;
    public bool shouldCheckForBiome;
    public BiomeData biomeToCheckFor;

    public void StartCheckForBlockBreak() {
	BlockLevelManager.Instance.OnBlockBreak += CheckForBlockBreak;
	BlockLevelManager.ClearBlockStack(false);
    }

    private void CheckForBlockBreak(BlockIndex blockIndex) {
	if (shouldCheckForBiome) {
	    if (BiomeController.CurrentBiome.biomeLocation != biomeToCheckFor.biomeType) {
		return;
	    }
	}

	if (shouldCheckForOverheat) {
	    // The stat is cast to int before the range test, so any fractional part is dropped before
	    // comparing.
	    if (!range.WithinRange((int) StatController.CalculatedStats[Stat.Overheat])) {
		return;
	    }
	}

        BlockLevelManager.AddBlocksToStack(blockDataToSpawn, 1);
    }

    public void EndCheckForBlockBreak() {
	BlockLevelManager.ClearBlockStack(false);
	BlockLevelManager.Instance.OnBlockBreak -= CheckForBlockBreak;
    }
}
