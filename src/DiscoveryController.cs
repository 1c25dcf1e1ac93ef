using System;

/// <summary>
/// Block discovery: a defeated Discovery mob opens the block discovery popup, where the player
/// chooses a block. The save keeps the progress towards the next discovery and the time of the
/// last one.
/// </summary>
public static class DiscoveryController
{
    /// <summary>The popup's screen name.</summary>
    public const string PopupScreenName = "UIBlockDiscoveryPopup";

    /// <summary>Blocks mined towards the next discovery.</summary>
    public static int discoveryBlockProgress;
    /// <summary>When the last discovery happened; MinValue before the first.</summary>
    public static DateTime discoveryLastProcTime = DateTime.MinValue;

    /// <summary>
    /// A discovery: the progress starts again, the time is kept and the popup opens offering the
    /// current biome's blocks.
    /// </summary>
    public static void OnPlayerDiscovery()
    {
        discoveryBlockProgress = 0;
        discoveryLastProcTime = UnbiasedTime.Instance.UtcNow();
        UIScreenManager.Instance.Show(PopupScreenName);
        UIBlockDiscoveryPopup popup = UIScreenManager.Instance.GetScreenComponent<UIBlockDiscoveryPopup>();
        System.Collections.Generic.List<BlockData> blocks;
        if (popup != null && BiomeController.CurrentBiome != null && Fentetix.ScriptableSingleton<BlockManagerData>.Instance.allBiomeBlockDictionary.TryGetValue(BiomeController.CurrentBiome.biomeLocation, out blocks))
            popup.SetBlocks(blocks.ConvertAll(b => b.BlockType).ToArray());
    }
}
