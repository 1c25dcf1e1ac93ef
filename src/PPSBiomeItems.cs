using System;
using System.Collections.Generic;

/// <summary>
/// The picks per second of the biome items: each relic produces, for every one collected, a
/// twentieth of its biome's average block health per second.
/// </summary>
public static class PPSBiomeItems
{
    const double ShareOfAverageHealth = 1d / 20d;

    static readonly Dictionary<BiomeItem, double> rates = new Dictionary<BiomeItem, double>();

    /// <summary>The biome items (as BiomeItem values) that belong to the biome.</summary>
    public static int[] GetIntIndexesForBiome(Biomes biome)
    {
        BiomeItem item;
        return Enum.TryParse(biome + "Relic", out item) ? new[] { (int)item } : new int[0];
    }

    public static float GetPPSrateForItem(BiomeItem item, int count)
    {
        double rate;
        if (!rates.TryGetValue(item, out rate))
        {
            Biomes biome = (Biomes)Enum.Parse(typeof(Biomes), item.ToString().Replace("Relic", ""));
            rate = new BiomeInstance(biome).AverageBlockHealth * ShareOfAverageHealth;
            rates[item] = rate;
        }
        return (float)(rate * count);
    }

    // store
    /// <summary>What the first relic of a biome costs in its commonest block, before the cost curve.</summary>
    const int RelicBaseCost = 100;
    static readonly string relicTexPath = "Textures/Items/Relics/";
    static readonly Dictionary<BiomeItem, UnityEngine.Sprite> spriteCache = new Dictionary<BiomeItem, UnityEngine.Sprite>();

    /// <summary>The biome the relic belongs to.</summary>
    static Biomes GetBiome(BiomeItem item)
    {
        return (Biomes)Enum.Parse(typeof(Biomes), item.ToString().Replace("Relic", ""));
    }

    /// <summary>
    /// True when the store offers the relic: its biome is unlocked and fewer are owned than one
    /// per prestige plus one.
    /// </summary>
    public static bool ShowInStore(BiomeItem item)
    {
        return (bool)GameData.biomesUnlocked[(int)GetBiome(item)] && (int)GameData.biomeItems[(int)item] < PrestigeController.Level + 1;
    }

    /// <summary>
    /// The price of the next relic: the biome's commonest block, RelicBaseCost raised along the
    /// balance's cost curve for that count, lowered by the store discount.
    /// </summary>
    public static ItemCost GetCost(BiomeItem item)
    {
        int next = (int)GameData.biomeItems[(int)item] + 1;
        return new ItemCost(PPSGear.GetCommonestBlock(GetBiome(item)), ItemCostTiers.ScaledCostForItem(RelicBaseCost, next), true);
    }

    public static bool HasSpriteCached(BiomeItem item)
    {
        return spriteCache.ContainsKey(item);
    }

    /// <summary>The relic's icon, loaded on first use and kept.</summary>
    public static UnityEngine.Sprite GetSprite(BiomeItem item)
    {
        if (!HasSpriteCached(item))
        {
            spriteCache[item] = UnityEngine.Resources.Load<UnityEngine.Sprite>(relicTexPath + item);
        }
        return spriteCache[item];
    }

    /// <summary>Starts loading the relic's icon.</summary>
    public static UnityEngine.ResourceRequest GetspriteAsync(BiomeItem item)
    {
        return UnityEngine.Resources.LoadAsync<UnityEngine.Sprite>(relicTexPath + item);
    }
}
