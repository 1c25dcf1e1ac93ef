using System.Collections.Generic;

/// <summary>
/// The player segments (groups the server puts the player in) the game has been told of.
/// </summary>
public static class SegmentController
{
    static readonly List<string> segmentIDs = new List<string>();

    /// <summary>The ids of every segment the player is in.</summary>
    public static List<string> GetAllSegmentIDs()
    {
        return new List<string>(segmentIDs);
    }

    /// <summary>Replaces the segments the player is in.</summary>
    public static void SetSegmentIDs(List<string> ids)
    {
        segmentIDs.Clear();
        if (ids != null)
            segmentIDs.AddRange(ids);
    }
}
