using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the stat modifiers per stat and per origin (any enum value: a pickaxe, an ability, an
/// artifact source ...). CalculatedStats[stat] is the sum of that stat's modifiers; an origin
/// holds at most one modifier per stat, so updating it replaces its value.
/// </summary>
public static class StatController
{
    /// <summary>How a stat is shown: as a percent, and whether its boost reads as a reduction.</summary>
    public class StatConfig
    {
        public bool isPercent;
        public bool showUpNegative;
    }

    /// <summary>Raised when the StoreDiscount stat changes, so prices can be recalculated.</summary>
    public static event Action StoreDiscountUpdated;

    public static readonly Dictionary<Stat, float> CalculatedStats = NewStatTable();

    static readonly Dictionary<Stat, Dictionary<Enum, float>> modifiers = new Dictionary<Stat, Dictionary<Enum, float>>();

    // Stats whose values are fractions shown as percents; the rest are plain amounts.
    static readonly Dictionary<Stat, StatConfig> statConfigs = new Dictionary<Stat, StatConfig>
    {
        { Stat.StoreDiscount, new StatConfig { isPercent = true, showUpNegative = true } },
        { Stat.FurnaceRecipeDiscount, new StatConfig { isPercent = true, showUpNegative = true } },
        { Stat.OverallPPSPercent, new StatConfig { isPercent = true } },
        { Stat.TapAndHoldRate, new StatConfig { isPercent = true } },
        { Stat.TapAndHoldDamage, new StatConfig { isPercent = true } },
        { Stat.ArtifactTrashDupeChance, new StatConfig { isPercent = true } },
        { Stat.Luck, new StatConfig { isPercent = false } },
        { Stat.BlockAdder, new StatConfig { isPercent = false } },
        { Stat.TapAdder, new StatConfig { isPercent = false } },
        { Stat.MobDropAdder, new StatConfig { isPercent = false } },
    };

    static Dictionary<Stat, float> NewStatTable()
    {
        var table = new Dictionary<Stat, float>();
        foreach (Stat stat in Enum.GetValues(typeof(Stat)))
            table[stat] = 0f;
        return table;
    }

    /// <summary>The stat's display config, or null when it has none.</summary>
    public static StatConfig GetStatConfigForStat(Stat stat)
    {
        StatConfig config;
        return statConfigs.TryGetValue(stat, out config) ? config : null;
    }

    /// <summary>Sets the origin's modifier of the stat to the value, replacing what it had.</summary>
    public static void UpdatePlayerStat(Stat stat, Enum origin, float value)
    {
        if (!modifiers.ContainsKey(stat))
            modifiers[stat] = new Dictionary<Enum, float>();
        modifiers[stat][origin] = value;
        Recalculate(stat);
    }

    public static void RemoveStatModifier(Stat stat, Enum origin)
    {
        if (modifiers.ContainsKey(stat) && modifiers[stat].Remove(origin))
            Recalculate(stat);
    }

    /// <summary>Removes the origin's modifiers from every stat.</summary>
    public static void RemoveAllStatModifiersForOrigin(Enum origin)
    {
        foreach (Stat stat in new List<Stat>(modifiers.Keys))
            RemoveStatModifier(stat, origin);
    }

    static void Recalculate(Stat stat)
    {
        float sum = 0f;
        foreach (float value in modifiers[stat].Values)
            sum += value;
        CalculatedStats[stat] = sum;
        if (stat == Stat.StoreDiscount && StoreDiscountUpdated != null)
            StoreDiscountUpdated();
    }
}
