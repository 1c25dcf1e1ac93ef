using System;

/// <summary>
/// The seasonal event that runs now (None when none does). Setting it tells everything that
/// depends on the season, such as the mob weights, through OnSpecialEventUpdate.
/// </summary>
public static class EventController
{
    static SpecialEvent activeSeason = SpecialEvent.None;

    /// <summary>Raised whenever the active season is set.</summary>
    public static event Action OnSpecialEventUpdate;

    public static SpecialEvent ACTIVE_SEASON
    {
        get { return activeSeason; }
        set
        {
            activeSeason = value;
            OnSpecialEventUpdate?.Invoke();
        }
    }
}
