using System.Collections.Generic;

/// <summary>
/// What unlocking a biome costs at the current prestige: the balance's BiomeCost raised along the
/// biome cost curve, one step per prestige level. Costs are cached until ClearData.
/// </summary>
public static class BiomeCosts
{
    static readonly Dictionary<Biomes, ItemCost> costs = new Dictionary<Biomes, ItemCost>();

    /// <summary>The biome's cost, or null when it has none.</summary>
    public static ItemCost GetCost(Biomes biome)
    {
        ItemCost cost;
        if (costs.TryGetValue(biome, out cost))
            return cost;
        ItemCost baseCost;
        if (!GameBalance.gameBalance.BiomeCost.TryGetValue(biome, out baseCost))
            return null;
        int scaled = baseCost.useScaledCurve ? ScaledCost(baseCost.baseCost, PrestigeController.Level + 1) : baseCost.baseCost;
        cost = new ItemCost(baseCost.currencyBlock, scaled, false, baseCost.useScaledCurve);
        costs[biome] = cost;
        return cost;
    }

    /// <summary>Forgets the cached costs, after the balance or the prestige level changed.</summary>
    public static void ClearData()
    {
        costs.Clear();
    }

    // The cost rises by the logistic curve numerator / (1 + scalar * e^(exponent*level)) of the
    // base cost per level, as ItemCostTiers does with the item curve.
    static int ScaledCost(int baseCost, int level)
    {
        GameBalance balance = GameBalance.gameBalance;
        int cost = baseCost;
        for (int step = 2; step <= level; step++)
        {
            double curve = balance.BiomeCostCurveNumerator / (1d + balance.BiomeCostCurveScalar * System.Math.Exp(balance.BiomeCostCurveExponent * step));
            cost = System.Math.Max(cost + 1, baseCost + (int)System.Math.Round(curve * baseCost));
        }
        return cost;
    }
}
