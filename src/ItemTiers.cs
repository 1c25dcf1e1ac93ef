using System;
using System.Collections.Generic;
using UnityEngine;


public static class ItemTiers
{
    public static readonly int TITLED_TIERS = 150;
    public static readonly string TIER_NAME_PREFIX = "TIER/T";    // should be followed by an integer.
    public static readonly string TIER_NAME_PREFIX_BEYOND = "TIER/T_BEYOND";   // after those named ones, this gets parameterized with the TIER
    static readonly int START_COLOR_LEN = 1;                   // first tier that gets a shifted color

    private static Dictionary<int, Color> TierColorCache; // cache of tier -> color

    static ItemTiers()
    {
        SetupData();
    }

    #region Public API

    public static string GetTierName(int tierLevel)
    {
        // Tiers 1 to 150 have their own localized names; all others use the shared term with the
        // number put in.
        if (0 < tierLevel && tierLevel <= TITLED_TIERS)
        {
            return I2.Loc.ScriptLocalization.Get(TIER_NAME_PREFIX + tierLevel.ToString());
        }
        return I2.Loc.ScriptLocalization.Get(TIER_NAME_PREFIX_BEYOND).Replace("{[NUM]}", tierLevel.ToString());
    }

    /// <summary>
    /// There are <see cref="PrestigeController.MaxLevel"/> tiers. As tierLevel increments, the color shifts.
    /// </summary>
    public static Color GetTierColor(int tierLevel)
    {
        // Tiers outside 0 to MaxLevel fall back to white.
        if (tierLevel >= 0 && tierLevel <= PrestigeController.MaxLevel)
        {
            if (!TierColorCache.ContainsKey(tierLevel))
            {
                FillCacheForLevel(tierLevel);
            }
            return TierColorCache[tierLevel];
        }

        return UnityEngine.Color.white; // WHITE: error color
    }

    #endregion

    #region Private

    /// <summary>
    /// Extends the colour chain from the highest cached tier up to the requested one, since each
    /// colour comes from the one before.
    /// </summary>
    static void FillCacheForLevel(int level)
    {
        int lastLevel = START_COLOR_LEN;
        for (int currentLevel = level; currentLevel > START_COLOR_LEN; currentLevel--)
        {
            if (TierColorCache.ContainsKey(currentLevel))
            {
                lastLevel = currentLevel;
                break;
            }
        }
        for (int fillLevel = lastLevel + 1; fillLevel <= level; fillLevel++)
        {

            TierColorCache[fillLevel] = ColorShift(TierColorCache[fillLevel - 1]);
        }
    }

    static Color ColorShift(Color c)
    {
        Color.RGBToHSV(c, out float h, out float s, out float v);
        // Shift in H direction. When H overflows, increment S. when S overflows, increment V.
        h += 0.27f;
        if (h > 1)
        {
            h -= 1;
            s += 0.05f;
            if (s > 1)
            {
                // Wrapping S back by 0.6 and V by 0.5 keeps the colours saturated and bright
                // instead of clamping at 1.
                s -= 0.6f;
                v += 0.05f;
                if (v > 1)
                {
                    v -= 0.5f;
                }
            }
        }
        return Color.HSVToRGB(h, s, v);
    }

    static void SetupData()
    {
        TierColorCache = new Dictionary<int, Color>();
        // Tier 0 is transparent white, so untiered items get no visible tint.
        TierColorCache[0] = new Color(1f, 1f, 1f, 0f);
        TierColorCache[START_COLOR_LEN] = Color.cyan;
    }

    #endregion

}
