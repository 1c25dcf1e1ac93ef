using System.Collections.Generic;

namespace FentetixNew
{
    /// <summary>Text helpers of the game's newer UI code.</summary>
    public static class UIUtility
    {
        /// <summary>
        /// A duration as unit-lettered parts, largest first, e.g. "2d 3h 4m". showDays keeps whole
        /// days apart (else they count into the hours), showSeconds adds the seconds, and
        /// skipZeroParts leaves out parts that are zero (at least one part is always shown).
        /// </summary>
        public static string SecondsToTimeCharString(int seconds, bool showDays, bool showSeconds, bool skipZeroParts)
        {
            if (seconds < 0)
                seconds = 0;
            int days = showDays ? seconds / 86400 : 0;
            int hours = (seconds - days * 86400) / 3600;
            int minutes = seconds % 3600 / 60;
            var parts = new List<string>();
            if (showDays && (days > 0 || !skipZeroParts))
                parts.Add(days + "d");
            if (hours > 0 || !skipZeroParts)
                parts.Add(hours + "h");
            if (minutes > 0 || !skipZeroParts)
                parts.Add(minutes + "m");
            if (showSeconds && (seconds % 60 > 0 || !skipZeroParts))
                parts.Add(seconds % 60 + "s");
            if (parts.Count == 0)
                parts.Add(showSeconds ? "0s" : "0m");
            return string.Join(" ", parts);
        }

        // Scene helpers
        /// <summary>
        /// True while the UI takes the input: a screen other than the main one is open or a click
        /// blocker is up.
        /// </summary>
        public static bool IsUIElementActive()
        {
            UIScreenManager manager = UIScreenManager.Instance;
            return manager != null && (manager.HasActiveNonRootScreen() || manager.ClickBlockerActive());
        }
    }
}
