/*
 * Serializable record of the active buff that stores the table index rather than the entry, and
 * resolves the index back through the shared table.
 */
using UnityEngine;
using System;

[Serializable]
public class BuffStatusEffect
{
    public long remainingTimeToBeActive = 0;
    public int indexOfBuff;

    public string GetHashOfContents()
    {
        // Plain concatenation: 1800 seconds and index 2 give "18002".
        return remainingTimeToBeActive.ToString() + indexOfBuff.ToString();
    }

    public BuffStatusEffect() { }

    public BuffStatusEffect(WeightedBuffStatusEffect weightedBuffStatusEffect)
    {
        // An entry not in the table leaves the index at 0, so it resolves to the first entry.
        if (BuffEventControllerData.Instance.weightedStatusEffects.Contains(weightedBuffStatusEffect))
        {
            indexOfBuff = BuffEventControllerData.Instance.weightedStatusEffects.IndexOf(weightedBuffStatusEffect);
        }
        int secondsToBeActive = BuffEventControllerData.Instance.secondsToKeepSelectedBuffActive;
        // Integer halving: 3600 gives 1800 seconds, and 3601 also gives 1800.
        secondsToBeActive = secondsToBeActive / 2;
        remainingTimeToBeActive = secondsToBeActive;
    }

    public WeightedBuffStatusEffect GetWeightedBuffStatusEffect()
    {
        // An index past the end of the table returns null.
        if (BuffEventControllerData.Instance.weightedStatusEffects.Count > indexOfBuff)
        {
            return BuffEventControllerData.Instance.weightedStatusEffects[indexOfBuff];
        }
        return null;
    }
}
