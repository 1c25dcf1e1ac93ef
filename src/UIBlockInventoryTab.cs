using System;

/// <summary>The block inventory tab: the player's blocks grouped by biome, each biome's group opened or closed.</summary>
public class UIBlockInventoryTab : UISubcanvas
{
    /// <summary>Which biome groups are open, by Biomes value; the save keeps it.</summary>
    public static bool[] biomeTabExpanded = new bool[Enum.GetValues(typeof(Biomes)).Length];
}
