using System;

/// <summary>One ability's progress as the save keeps it: its level, the copies held and its flags.</summary>
[Serializable]
public struct AbilityContainerStruct
{
    public AbilityType abilityType;
    public int level;
    public int quantity;
    public bool isNew;
    public int stackableUsageLevel;
    public float fillPercentLevel;
}
