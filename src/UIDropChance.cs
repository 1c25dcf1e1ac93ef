/// <summary>
/// How likely a chest drop is, as the chest contents view shows it; None hides the row. The names
/// form the localization terms "CHEST_OPEN/DROP_CHANCE_&lt;NAME&gt;".
/// </summary>
public enum UIDropChance
{
    None,
    Low,
    Mid,
    Mid2,
    High,
    Highest
}
