using System;

/// <summary>The snowmen the player can build, by rarity, and which of them are unlocked.</summary>
public static class SnomonData
{
    public enum SnoMonRarity
    {
        Common,
        Rare,
        Epic,
        Legendary
    }

    /// <summary>Unlocked snowmen, by SnoMonRarity value.</summary>
    public static bool[] snomonUnlocked = new bool[Enum.GetNames(typeof(SnoMonRarity)).Length];
}
