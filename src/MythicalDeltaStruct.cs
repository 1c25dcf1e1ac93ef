using System;

/// <summary>What a machine's level changes, for the store's "next level" line.</summary>
[Serializable]
public struct MythicalDeltaStruct
{
    /// <summary>The value, when TypeOfDelta is Integer.</summary>
    public int IntDelta;
    /// <summary>How the delta is given.</summary>
    public MythicalDeltaEnumStruct TypeOfDelta;
}
