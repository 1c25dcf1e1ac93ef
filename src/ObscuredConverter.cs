using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>Plain copies of the anti-cheat arrays, for the save.</summary>
public static class ObscuredConverter
{
    public static int[] UnobscureIntArray(ObscuredInt[] values)
    {
        return Array.ConvertAll(values, v => (int)v);
    }

    public static bool[] UnobscureBoolArray(ObscuredBool[] values)
    {
        return Array.ConvertAll(values, v => (bool)v);
    }
}
