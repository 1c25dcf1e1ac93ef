using System;

/// <summary>
/// Discoveries: a Discovery mob defeated counts one, and the time of the last one is kept.
/// Both are saved with the player's data.
/// </summary>
public static class DiscoveryController
{
    public static int discoveryBlockProgress;
    public static DateTime discoveryLastProcTime = DateTime.MinValue;

    /// <summary>The player made a discovery (defeated a Discovery mob).</summary>
    public static void OnPlayerDiscovery()
    {
        discoveryBlockProgress++;
        discoveryLastProcTime = DateTime.UtcNow;
    }
}
