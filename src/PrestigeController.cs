using System;

/// <summary>
/// The player's prestige: the level reached (each prestige starts the biomes over with a bonus)
/// and the picks the next one costs: a day of the picks per second, for every level.
/// </summary>
public static class PrestigeController
{
    /// <summary>The highest prestige level; one colour tier per level (ItemTiers).</summary>
    public const int MaxLevel = 150;
    const double CostSecondsOfPPS = 24 * 60 * 60;

    public static event Action PrestigeEvent;

    public static int Level;

    public static double CurrentPrestigeCost { get; private set; }

    public static void UpdatePrestigeCost()
    {
        CurrentPrestigeCost = Math.Max(1d, GameData.rawPPS) * CostSecondsOfPPS * (Level + 1);
    }
}
