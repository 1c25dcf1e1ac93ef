/*
 * Holds a biome and its remaining time in seconds.
 */
using System;

[Serializable]
public class BiomeTimer
{
    public int timeRemainingSeconds;
    public Biomes biome;
}
