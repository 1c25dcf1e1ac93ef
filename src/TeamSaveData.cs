using System;

/// <summary>The player's last team pick and when it was made (UTC ticks).</summary>
[Serializable]
public class TeamSaveData
{
    public int lastTeamSelected;
    public long lastTeamSelectedUTCTicks;

    public TeamSaveData()
    {
    }

    /// <summary>The save hash's part: the team, then the ticks.</summary>
    public string Serialize()
    {
        return lastTeamSelected.ToString() + lastTeamSelectedUTCTicks.ToString();
    }
}
