/// <summary>The picks per second of the equipment items.</summary>
public static class PPSGear
{
    /// <summary>What the item produces at that level: its base rate for every level.</summary>
    public static double GetPPSrateForItem(PPSItem item, int level)
    {
        return item.basePPS * level;
    }

    // store
    /// <summary>Where the treasure and power-up icons are, followed by their name.</summary>
    public static string treasureTexPath = "Textures/Items/Treasures/";
    /// <summary>Where the companion icons are, followed by their name.</summary>
    public static string companTexPath = "Textures/Items/Companions/";
    static readonly string gearTexPath = "Textures/Items/Gear/";

    /// <summary>True when the item belongs to no biome or its biome is unlocked.</summary>
    public static bool IsBiomeUnlocked(PPSItem item)
    {
        return item.biomeData == null || (bool)GameData.biomesUnlocked[(int)item.biomeData.biomeType];
    }

    /// <summary>True when the store offers the item: its biome is unlocked and a level is left.</summary>
    public static bool ShowInStore(PPSItem item)
    {
        return IsBiomeUnlocked(item) && item.IsAvailableToPurchase();
    }

    /// <summary>
    /// The price of the item's given level: the block its biome drops most, the item's block cost
    /// raised along the balance's cost curve, lowered by the store discount.
    /// </summary>
    public static ItemCost GetCostForPPS(PPSItem item, int level)
    {
        BlockIndex block = item.biomeData != null ? GetCommonestBlock(item.biomeData.biomeType) : item.costBlock;
        return new ItemCost(block, ItemCostTiers.ScaledCostForItem(item.blockCost, level), true);
    }

    /// <summary>The block of the biome with the highest weight in the balance (Dirt when the biome has none).</summary>
    public static BlockIndex GetCommonestBlock(Biomes biome)
    {
        BlockIndex commonest = BlockIndex.Dirt;
        int weight = -1;
        System.Collections.Generic.Dictionary<BlockIndex, Block> blocks;
        if (GameBalance.gameBalance.BiomeDef.TryGetValue(biome, out blocks))
        {
            foreach (Block block in blocks.Values)
            {
                if (block.BlockBaseWeight > weight)
                {
                    weight = block.BlockBaseWeight;
                    commonest = block.BlockType;
                }
            }
        }
        return commonest;
    }

    /// <summary>
    /// The item's icon, its glow and the glow's colour (the colour of its tier); the icon comes
    /// from the item's spriteImage, else from the gear textures under its id.
    /// </summary>
    public static void GetTextures(PPSItem item, out UnityEngine.Sprite img, out UnityEngine.Sprite glow, out UnityEngine.Color glowColor, bool forInventory)
    {
        img = item.spriteImage != null ? item.spriteImage.Load() as UnityEngine.Sprite : null;
        if (img == null)
        {
            img = UnityEngine.Resources.Load<UnityEngine.Sprite>(gearTexPath + item.itemId);
        }
        glow = UnityEngine.Resources.Load<UnityEngine.Sprite>(gearTexPath + item.itemId + "Glow");
        glowColor = ItemTiers.GetTierColor(item.GetTier());
    }
}
