using System;

/// <summary>A badge the player earned in a seasonal event: the event, its version and the level reached.</summary>
[Serializable]
public class EventBadgeSaveData
{
    public SpecialEvent specialEvent;
    public bool isShortVersionOfEvent;
    public int eventMonthYear;
    /// <summary>1-based; 0 means the event was joined but no badge level was reached.</summary>
    public int level;

    public string GetHashString()
    {
        return specialEvent.ToString() + isShortVersionOfEvent.ToString() + eventMonthYear.ToString() + level.ToString();
    }
}
