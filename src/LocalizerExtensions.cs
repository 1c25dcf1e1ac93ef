using System;

/// <summary>The localised name of a value of any enum Localizer knows, as value.GetLocalString().</summary>
public static class LocalizerExtensions
{
    public static string GetLocalString(this Enum value)
    {
        return Localizer.GetLocalString(value);
    }
}
