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
}
