/// <summary>
/// The biome items: one relic of each regular biome, which the player collects in numbers. Saved
/// counts are kept by position, so new items go at the end.
/// </summary>
public enum BiomeItem
{
    PlainRelic,
    DesertRelic,
    SnowRelic,
    CaveRelic,
    NetherRelic,
    MesaRelic,
    JungleRelic,
    OceanRelic,
    MoonRelic,
    MarsRelic,
    VolcanoRelic,
    TwilightForestRelic,
    TheEndRelic,
    VoidRelic,
    SkyRelic
}
