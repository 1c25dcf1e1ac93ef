/// <summary>Where a chest slot is: closed (waiting to be opened), opening, or ready to collect.</summary>
public enum ChestState
{
    closed,
    opening,
    ready
}
