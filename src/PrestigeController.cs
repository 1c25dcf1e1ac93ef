using System;

/// <summary>
/// The player's prestige: the level reached (each prestige starts the biomes over with a bonus)
/// and the picks the next one costs: a day of the picks per second, for every level. A prestige
/// needs the requirement biome (BiomeController.GetPrestigeRequirement) unlocked and its pickaxe.
/// </summary>
public static class PrestigeController
{
    /// <summary>The highest prestige level; one colour tier per level (ItemTiers).</summary>
    public const int MaxLevel = 150;
    const double CostSecondsOfPPS = 24 * 60 * 60;

    /// <summary>Terms (localisation keys) telling why a prestige is not possible yet, or that it is.</summary>
    public const string TermAvailable = "UI_MENUS/PRESTIGE_AVAILABLE";
    public const string TermMaxLevel = "UI_MENUS/PRESTIGE_REQUIREMENTS_MAXLEVEL";
    public const string TermBiome = "UI_MENUS/PRESTIGE_REQUIREMENTS_BIOME";
    public const string TermPickaxe = "UI_MENUS/PRESTIGE_REQUIREMENTS_PICKAXE";

    public static event Action PrestigeEvent;

    public static int Level;

    public static double CurrentPrestigeCost { get; private set; }

    /// <summary>CurrentPrestigeCost in the short picks form.</summary>
    public static string CurrentPrestigeCostText
    {
        get { return UIPickCount.CreateShortPicksString(CurrentPrestigeCost); }
    }

    public static void UpdatePrestigeCost()
    {
        CurrentPrestigeCost = Math.Max(1d, GameData.rawPPS) * CostSecondsOfPPS * (Level + 1);
    }

    /// <summary>The pickaxe the requirement biome asks for: its own, else the Endstone pickaxe.</summary>
    public static Pickaxe RequiredPickaxe()
    {
        BiomeData requirement = BiomeController.GetPrestigeRequirement();
        if (requirement != null && requirement.IsPrestigeBiome && requirement.PrestigePickaxeRequired != Pickaxe.Cardboard)
            return requirement.PrestigePickaxeRequired;
        return Pickaxe.Endstone;
    }

    /// <summary>
    /// Whether the requirements are met (the picks are checked apart, by the prestige tab); term is
    /// the reason shown when not, or TermAvailable.
    /// </summary>
    public static bool CanPrestige(out string term)
    {
        BiomeData requirement = BiomeController.GetPrestigeRequirement();
        if (Level >= MaxLevel)
        {
            term = TermMaxLevel;
            return false;
        }
        if (requirement == null || !BiomeController.IsBiomeUnlocked(requirement.biomeType))
        {
            term = TermBiome;
            return false;
        }
        if (!PickaxeController.IsUnlocked(RequiredPickaxe()))
        {
            term = TermPickaxe;
            return false;
        }
        term = TermAvailable;
        return true;
    }

    /// <summary>
    /// Prestiges: the picks and the picks-per-second items are gone, the regular biomes are locked
    /// again from the Plain on (the special ones stay), mining goes back to the Plain, the level
    /// goes up by one, the biome costs and the prestige cost are worked out anew, and PrestigeEvent
    /// is raised. Does nothing when CanPrestige says no.
    /// </summary>
    public static void ExecutePrestige()
    {
        string term;
        if (!CanPrestige(out term))
            return;

        GameData.currentPicks = 0d;
        GameData.ppsItemLevels.Clear();
        foreach (Biomes biome in Enum.GetValues(typeof(Biomes)))
            if (biome != Biomes.Plain && !BiomeController.IsBiomeSpecialNonCannon(biome))
                GameData.biomesUnlocked[(int)biome] = false;

        Level++;
        BiomeCosts.ClearData();
        GameData.updatePPS();
        UpdatePrestigeCost();
        if (BlockLevelManager.Instance != null)
            BiomeController.SetBiome(Biomes.Plain);

        if (PrestigeEvent != null)
            PrestigeEvent();
    }
}
