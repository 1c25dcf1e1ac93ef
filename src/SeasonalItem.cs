/// <summary>The seasons' items: the Harvest's, then the Winter's, then the Easter's. Saved levels are kept by position.</summary>
public enum SeasonalItem
{
    CookedTurkey,
    Turkey,
    Pumpkin,
    CranBerrySauce,
    Snowflake,
    Ornament,
    Reindeer,
    RabbitsFoot
}
