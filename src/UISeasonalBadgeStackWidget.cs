using System;

/// <summary>
/// The badges of one event, version and level stacked into one cell of the badge list: how many
/// of them the player holds.
/// </summary>
[Serializable]
public class UISeasonalBadgeStackWidget
{
    public SpecialEvent specialEvent;
    public bool isShortVersionOfEvent;
    public int level;
    public int quantity;
}
