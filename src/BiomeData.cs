using UnityEngine;

/// <summary>How a biome is offered: its place in the biome list and what unlocks it.</summary>
public class BiomeData : ScriptableObject
{
    public Biomes biomeType;
    public int biomeIndex;
    public bool ShouldShowUI;
    public int BiomeUIIndex;
    public bool IsPrestigeBiome;
    public int PrestigeRequiredToUnlock;

    // Mobs (issue 10)
    /// <summary>A biome shown as coming soon, not yet playable.</summary>
    public bool IsComingSoon;

    /// <summary>True when the balance defines blocks for this biome, so mining (or mobs) can give them.</summary>
    public bool CanGetBlocksFromIt()
    {
        System.Collections.Generic.Dictionary<BlockIndex, Block> blocks;
        return GameBalance.gameBalance.BiomeDef.TryGetValue(biomeType, out blocks) && blocks.Count > 0;
    }
}
