using UnityEngine;

/// <summary>The picks counter of the interface.</summary>
public class UIPickCount : MonoBehaviour
{
    static readonly string[] ShortSuffixes = { "", "K", "M", "B", "T", "Qa", "Qi", "Sx", "Sp", "Oc", "No", "Dc" };

    /// <summary>Whether the counter shows that picks per second are multiplied by a boost.</summary>
    public static bool PPSMulitplierEnabled;

    /// <summary>
    /// Picks in the short form: whole picks below a thousand, else three figures with the step's
    /// suffix (1234567 gives "1.23M"); past the last suffix the number is written in e-notation.
    /// </summary>
    public static string CreateShortPicksString(double picks)
    {
        if (picks < 1000d)
            return System.Math.Floor(picks).ToString("0", System.Globalization.CultureInfo.InvariantCulture);
        int step = 0;
        double value = picks;
        while (value >= 1000d && step < ShortSuffixes.Length - 1)
        {
            value /= 1000d;
            step++;
        }
        if (value >= 1000d)
            return picks.ToString("0.00e0", System.Globalization.CultureInfo.InvariantCulture);
        value = System.Math.Floor(value * 100d) / 100d;
        return value.ToString(value >= 100d ? "0" : value >= 10d ? "0.#" : "0.##", System.Globalization.CultureInfo.InvariantCulture) + ShortSuffixes[step];
    }
}
