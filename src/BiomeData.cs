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
}
