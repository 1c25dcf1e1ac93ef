using System;

/// <summary>
/// A special slot (for abilities or artifacts) and whether it is unlocked, as the save keeps it;
/// the slot is named by where it comes from.
/// </summary>
[Serializable]
public struct AbilitySlotStruct
{
    public AbilityController.OriginSlot originSlot;
    public bool IsUnlocked;
}
