/*
 * Holds the badge goals of the data asset, which SeasonalBadgeController.GetData searches by event
 * and version.
 */
using System.Collections.Generic;

/// <summary>The badge data file.</summary>
public class SeasonalBadgeData : Fentetix.ScriptableSingleton<SeasonalBadgeData>
{
    /// <summary>
    /// The first entry matching both event and version wins.
    /// </summary>
    public List<SeasonalBadgeController.BadgeGoalData> goals = new List<SeasonalBadgeController.BadgeGoalData>();
}
