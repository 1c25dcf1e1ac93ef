/*
 * Scales an item's base cost by level along a logistic curve whose parameters come from
 * GameBalance. Per-level curve values are memoized in a static dictionary, and ClearData empties
 * it so the next lookup recomputes from current balance values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ItemCostTiers
{
    private static Dictionary<int, float> CurveCompute = new Dictionary<int, float>();

    /// <summary>
    /// Level 1, or prestigeBumping false, returns normalCost. From level 2 up, each level either
    /// jumps to the curve cost or, if that is not higher, adds 1, so cost rises every level. With
    /// base 100 and a curve of 0.1 at levels 2 and 3: level 2 gives 110, level 3 gives 111.
    /// </summary>
    public static int ScaledCostForItem(int normalCost, int level, bool prestigeBumping = true)
    {
        int cost = normalCost;
        if (prestigeBumping && level > 1)
        {
            for (int lvl = 2; lvl <= level; lvl++)
            {
                // Math.Max keeps a negative curve value from pushing the tier below normalCost.
                int tieredCost = normalCost + Math.Max(0, Mathf.RoundToInt(GetCurveForLevel(lvl) * normalCost));
                if (tieredCost <= cost)
                {
                    cost++;
                }
                else
                {
                    cost = tieredCost;
                }
            }

        }
        return cost;
    }

    static float GetCurveForLevel(int level)
    {
        if (!CurveCompute.ContainsKey(level))
        {
            // numerator / (1 + scalar · e^(exponent · level)), cached per level.
            CurveCompute[level] = GameBalance.gameBalance.ItemCostCurveNumerator / (1 + GameBalance.gameBalance.ItemCostCurveScalar * Mathf.Exp(GameBalance.gameBalance.ItemCostCurveExponent * level));
        }
        return CurveCompute[level];
    }

    public static void ClearData()
    {
        if (CurveCompute != null)
        {
            CurveCompute.Clear();
        }
    }
}
