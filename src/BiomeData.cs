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

    // Biome select and prestige
    /// <summary>Left out of the biome list, unless it is shown as coming soon.</summary>
    public bool IsBiomeDisabled;
    public bool IsComingSoon;
    /// <summary>The prestige level from which a prestige biome is shown in the biome list.</summary>
    public int PrestigeToTeaseInUI;
    /// <summary>The pickaxe a prestige from this biome asks for; Cardboard means none of its own.</summary>
    public Pickaxe PrestigePickaxeRequired = Pickaxe.Cardboard;
    /// <summary>The term of the prestige tab's text about this biome; empty for none.</summary>
    public string PrestigeInfoLocKey = "";
    public Color biomeColor = Color.white;

    /// <summary>True when the balance defines blocks for this biome, so mining (or mobs) can give them.</summary>
    public bool CanGetBlocksFromIt()
    {
        System.Collections.Generic.Dictionary<BlockIndex, Block> blocks;
        return GameBalance.gameBalance.BiomeDef.TryGetValue(biomeType, out blocks) && blocks.Count > 0;
    }
}
