using System;

/// <summary>The screen where the block to craft is chosen, its blocks grouped by biome in tabs.</summary>
public class UIFurnaceBlockSelectScreen : UIScreenManager.UIScreen
{
    /// <summary>Which biome tabs are open, by Biomes value; the save keeps it.</summary>
    public static bool[] biomeTabExpanded = new bool[Enum.GetValues(typeof(Biomes)).Length];
}
