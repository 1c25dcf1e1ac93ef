/*
 * Removes a set amount of one block type from a biome's block tracker with a single call.
 */
using UnityEngine;

public class BlockTrackerHelper : MonoBehaviour
{
    public Biomes biome;
    public BlockIndex blockIndex;
    public int amountToTrack;

    public void RemoveBlockFromBiome()
    {
        BlockLevelManager.RemoveBlockFromBiomeForBlockTracker(biome, blockIndex, amountToTrack);
    }
}
