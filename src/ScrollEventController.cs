using System.Collections.Generic;

/// <summary>
/// The scroll event: the scroll placements the player has found so far (saved).
/// </summary>
public static class ScrollEventController
{
    /// <summary>The ids of the placements found.</summary>
    public static List<string> placementsFound = new List<string>();
}
