using System;

/// <summary>
/// The progress of one mission goal. Saved in EncryptPrefs.missionGoals.
/// </summary>
[Serializable]
public class MissionGoalSaveData
{
    /// <summary>The goal's id.</summary>
    public string goalId;

    /// <summary>Progress made towards the goal.</summary>
    public int progress;

    /// <summary>Whether the goal's reward was claimed.</summary>
    public bool claimed;

    /// <summary>The goal's contribution to the save hash.</summary>
    public string GetHashString()
    {
        return goalId + progress.ToString() + claimed.ToString();
    }
}
