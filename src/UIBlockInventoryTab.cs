using System;

/// <summary>
/// The block inventory tab: which biome groups are expanded is kept between sessions.
/// </summary>
public class UIBlockInventoryTab : UIScreenManager.UIScreen
{
    /// <summary>Expanded state of each biome's group, indexed by Biomes.</summary>
    public static bool[] biomeTabExpanded = new bool[Enum.GetValues(typeof(Biomes)).Length];
}
