using System;

/// <summary>The player's state of one mythical machine, as the save keeps it.</summary>
[Serializable]
public struct MythicalStruct
{
    /// <summary>The machine's level; 0 until it is first built.</summary>
    public int Level;
    /// <summary>Which machine this is.</summary>
    public MythicalPPSItemType Type;
}
