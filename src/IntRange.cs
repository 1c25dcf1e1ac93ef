using System;

/// <summary>A range of whole numbers from Min to Max, both ends included.</summary>
[Serializable]
public struct IntRange
{
    public int Min;
    public int Max;

    public bool WithinRange(int value)
    {
        return value >= Min && value <= Max;
    }
}
