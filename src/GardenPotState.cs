using System;

/// <summary>One garden pot, as the save keeps it: what is planted there and when.</summary>
[Serializable]
public class GardenPotState
{
    /// <summary>True while something grows in the pot.</summary>
    public bool isPlanted;
    /// <summary>The block planted; meaningful only while isPlanted.</summary>
    public BlockIndex plantedBlock;
    /// <summary>When it was planted (UTC ticks).</summary>
    public long plantedTimeTicks;
}
