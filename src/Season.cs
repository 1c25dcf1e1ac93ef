/// <summary>
/// The season names the social tab compares the active season with. They are the values of
/// SpecialEvent, so there is one set of seasons.
/// </summary>
public static class Season
{
    public const SpecialEvent None = SpecialEvent.None;
}
