using System.Collections.Generic;

/// <summary>
/// The player's mission goals and their progress, saved as MissionGoalSaveData.
/// </summary>
public class MissionController
{
    /// <summary>The game's mission controller.</summary>
    public static readonly MissionController Instance = new MissionController();

    readonly List<MissionGoalSaveData> goals = new List<MissionGoalSaveData>();

    /// <summary>The goals' progress, for the save.</summary>
    public List<MissionGoalSaveData> Serialize()
    {
        return new List<MissionGoalSaveData>(goals);
    }

    /// <summary>Puts the saved goals' progress back.</summary>
    public void Deserialize(List<MissionGoalSaveData> saved)
    {
        goals.Clear();
        if (saved != null)
            goals.AddRange(saved);
    }

    /// <summary>The saved goals' contribution to the save hash.</summary>
    public static string GenerateHashString(List<MissionGoalSaveData> list)
    {
        string hash = "";
        if (list == null)
            return hash;
        foreach (MissionGoalSaveData goal in list)
            hash += goal.GetHashString();
        return hash;
    }
}
