using System;
using System.Collections.Generic;
using Fentetix;
using M8;

/// <summary>
/// Idle hit damage scales a fixed share of the current biome's average block health by how close
/// the player's actual production is to a reference production for their biome and prestige.
/// </summary>
public static class IdleDamageController
{
    // The damage that is applied based on the biome base block health
    public static double currentIdleHitDamage { get; private set; }

    private static readonly double HIT_PERCENT_OF_AVG = 0.04;
    private static Dictionary<Biomes, double> BiomePPSCalculatedCaps = new Dictionary<Biomes, double>();
    /// <summary>
    /// Caps are built once per run from base item levels of every regular biome; biomes whose core
    /// production comes to zero get no entry, so looking one up later throws.
    /// </summary>
    static IdleDamageController()
    {
        foreach (Biomes biome in Enum.GetValues(typeof(Biomes)))
        {
            // let's skip all the special biomes
            if (BiomeController.IsBiomeSpecialNonCannon(biome))
                continue;

            double corePPS = CorePPSForBiome(biome, false);
            if (corePPS > 0) BiomePPSCalculatedCaps.Add(biome, corePPS);
        }
        // Prestige and biome changes both alter the reference production, so damage is recomputed
        // on each.
        PrestigeController.PrestigeEvent += RecalcIdleDamage;
        BiomeController.BiomeChange += RecalcIdleDamage;
        RecalcIdleDamage();
    }

    public static void RecalcIdleDamage()
    {
        // let's skip all the special biomes
        var biomeLocation = BiomeController.CurrentBiome.biomeLocation;
        if (BiomeController.IsBiomeSpecialNonCannon(biomeLocation))
        {
            currentIdleHitDamage = 0;
            return;
        }

        // base DPS of previous biome monsters and current ones going into DPS Remaining Equation
        double potentialBiomePPS = BiomePPSCalculatedCaps[Biomes.TheEnd] * PrestigeController.Level;
        potentialBiomePPS += BiomePPSCalculatedCaps[biomeLocation];
        // base DPS with all unlocks, unlocks is useing the Actual Unlocks not the defaults
        // that unlock is useful for getting the PPS base for calculating the ideal unlocks
        double actualPPSForBiome = CorePPSForBiome(biomeLocation, true);
        // base hit is some small amount of the avg life of a block in the current biome
        double hitAmountBasedOnBaseHealth = HIT_PERCENT_OF_AVG * BiomeController.CurrentBiome.AverageBlockHealth;

        // The ratio is clamped to 1, so out-producing the reference never raises damage above 4%
        // of average block health; e.g. ratio 0.5 and average health 1000 gives 20.
        currentIdleHitDamage = Math.Min(1.0, (actualPPSForBiome / potentialBiomePPS)) * hitAmountBasedOnBaseHealth;
    }



    /// <summary>
    /// With UseActualUnlocks the biome filter on equipment is dropped, so every levelled item
    /// counts, and biome items use their owned counts instead of 1.
    /// </summary>
    private static double CorePPSForBiome(Biomes biome, bool UseActualUnlocks = false)
    {
        double calcValue = 0;
        List<PPSEquipmentData> ppsEquipmentDataCollection = ScriptableSingleton<PPSEquipmentManagerData>.Instance.ppsEquipmentDataCollection;

        // find PPSItems in Pcikaxes and Biome lists that can be sorted by biome accurately
        foreach (var equipData in ppsEquipmentDataCollection)
        {
            foreach (var item in equipData.ppsEquipments)
            {
                if (GameData.ppsItemLevels.ContainsKey(item.itemId) && (item.biomeData.biomeType == biome || UseActualUnlocks))
                {
                    calcValue += PPSGear.GetPPSrateForItem(item, GameData.ppsItemLevels[item.itemId]);
                }
            }
        }
        // find PPSItems in the Biome Item list to add as missing
        for (int i = 0; i <= (int)biome; i++)
        {
            if (BiomeController.IsBiomeSpecialNonCannon((Biomes)i))
                continue;
            var biomeItems = PPSBiomeItems.GetIntIndexesForBiome((Biomes)i);
            for (int j = 0; j < biomeItems.Length; j++)
            {
                calcValue += PPSBiomeItems.GetPPSrateForItem((BiomeItem)biomeItems[j],
                    UseActualUnlocks ? (int)GameData.biomeItems[biomeItems[j]] : 1);
            }
        }
        return calcValue;
    }
}
