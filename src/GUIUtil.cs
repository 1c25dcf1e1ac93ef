using System;

/// <summary>Number and time texts for the interface.</summary>
public static class GUIUtil
{
    static readonly string[] Suffixes = { "", "K", "M", "B", "T", "Qa", "Qi", "Sx", "Sp", "Oc", "No", "Dc" };

    /// <summary>As SuffixifyDouble.</summary>
    public static string SuffixifyFloat(float value)
    {
        return SuffixifyDouble(value);
    }

    /// <summary>Seconds as minutes and seconds: 125 is "2:05".</summary>
    public static string SecondsToMinutesPrettyString(int seconds)
    {
        return (seconds / 60) + ":" + (seconds % 60).ToString("00");
    }

    /// <summary>A large number in three significant digits with its thousands suffix: 12500 is "12.5K".</summary>
    public static string SuffixifyDouble(double value)
    {
        double number = value;
        int suffix = 0;
        while (Math.Abs(number) >= 1000d && suffix < Suffixes.Length - 1)
        {
            number /= 1000d;
            suffix++;
        }
        string format = Math.Abs(number) >= 100d ? "0" : Math.Abs(number) >= 10d ? "0.#" : "0.##";
        return number.ToString(format, System.Globalization.CultureInfo.InvariantCulture) + Suffixes[suffix];
    }
}
