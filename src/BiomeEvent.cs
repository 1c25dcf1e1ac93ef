using System;
using UnityEngine.Events;

/// <summary>What BiomeSwitchHelper does when its biome becomes the current one.</summary>
[Serializable]
public class BiomeEvent
{
    public Biomes biomeLocation;
    public UnityEvent OnBiomeSwitched;
}
