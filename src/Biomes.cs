/// <summary>
/// The biomes, in the order they are unlocked; the special biomes follow the regular ones.
/// Saved unlock flags are kept by position, so new biomes go at the end.
/// </summary>
public enum Biomes
{
    Plain,
    Desert,
    Snow,
    Cave,
    Nether,
    Mesa,
    Jungle,
    Ocean,
    Moon,
    Mars,
    Volcano,
    TwilightForest,
    TheEnd,
    Sun,
    Void,
    Sky,
    TheVoid,
    Clover,
    Sun2,
    ChronosLair,
    TheUngulf
}
