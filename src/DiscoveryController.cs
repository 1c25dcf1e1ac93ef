using System;

/// <summary>
/// Block discovery: a defeated Discovery mob opens the block discovery popup, where the player
/// chooses a block to discover. The save keeps the count of blocks discovered and the time of the
/// last discovery.
/// </summary>
public static class DiscoveryController
{
    /// <summary>The popup's screen name.</summary>
    public const string PopupScreenName = "UIBlockDiscoveryPopup";

    /// <summary>Blocks discovered so far.</summary>
    public static int discoveryBlockProgress;
    /// <summary>When the last discovery happened; MinValue before the first.</summary>
    public static DateTime discoveryLastProcTime = DateTime.MinValue;

    /// <summary>A discovery: the popup opens offering the current biome's blocks.</summary>
    public static void OnPlayerDiscovery()
    {
        UIScreenManager.Instance.Show(PopupScreenName);
        UIBlockDiscoveryPopup popup = UIScreenManager.Instance.GetScreenComponent<UIBlockDiscoveryPopup>();
        System.Collections.Generic.List<BlockData> blocks;
        if (popup != null && BiomeController.CurrentBiome != null && Fentetix.ScriptableSingleton<BlockManagerData>.Instance.allBiomeBlockDictionary.TryGetValue(BiomeController.CurrentBiome.biomeLocation, out blocks))
            popup.SetBlocks(blocks.ConvertAll(b => b.BlockType).ToArray());
    }

    /// <summary>The block chosen in the popup is discovered: the player gets one, counted, and the time is kept.</summary>
    public static void DiscoverBlock(BlockIndex block)
    {
        GameData.AddBlockToInventory(block, 1, false);
        discoveryBlockProgress++;
        discoveryLastProcTime = UnbiasedTime.Instance.UtcNow();
    }
}
