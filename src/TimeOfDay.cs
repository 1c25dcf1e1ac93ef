/// <summary>The day and night cycle of the biomes.</summary>
public enum TimeOfDay
{
    Day,
    Night
}
