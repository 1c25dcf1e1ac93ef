using System.Collections.Generic;

/// <summary>
/// Where the anti-cheat checks report. The check that calls it keeps its own consequence (it
/// stops what it was applying); this logs what was found.
/// </summary>
public static class FentetixCheatCore
{
    public static void OnHackingDetected(string details)
    {
        Analytics.LogEvent(AnalyticsEvent.Error, new Dictionary<string, object>
        {
            { "content", "FentetixCheatCore" },
            { "type", "HackingDetected" },
            { "error", details }
        });
    }
}
