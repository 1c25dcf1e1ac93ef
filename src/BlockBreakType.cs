/// <summary>How a block's wall is drawn and broken.</summary>
public enum BlockBreakType
{
    Normal,
    ThreeStiched,
    Alternative,
    Animated,
    RandomStiched,
    OffsetAnimated
}
