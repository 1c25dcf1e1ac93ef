/// <summary>
/// The seasonal events. Only what the fishing files read is here (the seasons issue owns the
/// rest): the season that is running now.
/// </summary>
public static class EventController
{
    /// <summary>The season running now; None when no event runs.</summary>
    public static SpecialEvent ACTIVE_SEASON = SpecialEvent.None;
}
