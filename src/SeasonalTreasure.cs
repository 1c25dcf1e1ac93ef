/// <summary>The seasons' treasures, one per season that has seasonal items. Saved flags are kept by position.</summary>
public enum SeasonalTreasure
{
    Harvest,
    Winter,
    Easter
}
