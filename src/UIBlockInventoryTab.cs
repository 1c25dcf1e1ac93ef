using System;
using System.Collections.Generic;
using System.Linq;
using EnhancedUI;

/// <summary>The block inventory tab: the player's blocks grouped by biome, each biome's group opened or closed.</summary>
public class UIBlockInventoryTab : UISubcanvas
{
    /// <summary>Which biome groups are open, by Biomes value; the save keeps it.</summary>
    public static bool[] biomeTabExpanded = Enumerable.Repeat(true, Enum.GetValues(typeof(Biomes)).Length).ToArray();

    public BlockInventoryScrollController scrollController;

    /// <summary>
    /// Each time the tab shows, its scroller gets the list: a header per unlocked biome, then (for
    /// an open group) rows of the biome's blocks that the player holds.
    /// </summary>
    protected override void Activate()
    {
        base.Activate();
        var items = new SmallList<BaseCellData>();
        var sections = new List<SectionData>();
        var banners = new List<int>();
        Dictionary<BlockIndex, Block> blocks;
        foreach (Biomes biome in Enum.GetValues(typeof(Biomes)))
        {
            if (!BiomeController.IsBiomeUnlocked(biome) || !GameBalance.gameBalance.BiomeDef.TryGetValue(biome, out blocks))
                continue;
            var header = new BlockHeaderData { headerTextTerm = Localizer.GetTermKey(biome) };
            items.Add(header);
            banners.Add(sections.Count);
            sections.Add(new SectionData { typeOfCell = header });
            SectionData row = null;
            foreach (BlockIndex block in blocks.Keys)
            {
                if (!biomeTabExpanded[(int)biome] || GameData.activeBlockInventory[(int)block] <= 0)
                    continue;
                if (row == null || row.itemIndexes.Count == scrollController.blocksPerRow)
                    sections.Add(row = new SectionData());
                items.Add(row.typeOfCell = new BlockCellData { blockDefinition = block });
                row.itemIndexes.Add(items.Count - 1);
            }
        }
        // The scroller may not have started yet the first time the tab shows.
        scrollController.scroller.Delegate = scrollController;
        scrollController.SetData(items, sections, banners.Count, banners);
    }
}
