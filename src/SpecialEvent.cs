/// <summary>The game's seasonal and special events; None when no event runs.</summary>
public enum SpecialEvent
{
    None,
    Buff,
    Easter,
    Harvest,
    NetherAquatic,
    NewYear,
    TeamEliteEvent,
    Winter
}
