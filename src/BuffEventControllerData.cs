/*
 * Asset holding the weighted buff table and the buff duration. GetRandomBuff picks one entry with
 * chance proportional to its weight.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Fentetix;


[CreateAssetMenu(menuName = "PickCrafter/BuffEventControllerData")]
public class BuffEventControllerData : ScriptableSingleton<BuffEventControllerData>
{
    public List<WeightedBuffStatusEffect> weightedStatusEffects = new List<WeightedBuffStatusEffect>();
    public int secondsToKeepSelectedBuffActive = 3600;

    System.Random random = new System.Random();

    protected override void OnInit()
    {
        base.OnInit();
    }

    public WeightedBuffStatusEffect GetRandomBuff(bool isRunicRoll)
    {
        int totalWeight = 0;
        WeightedBuffStatusEffect selectedStatusEffect = null;
        foreach (WeightedBuffStatusEffect weightedBuffStatusEffect in weightedStatusEffects)
        {
            totalWeight += weightedBuffStatusEffect.weight;
        }

        // Weights 1 and 3 give a total of 4 and a value from 0 to 3: 0 picks the first; 1 to 3
        // drop to 0 to 2 after subtracting 1 and pick the second, so odds are 1 in 4 and 3 in 4.
        int randomValue = random.Next(0, totalWeight);

        // An empty list or all-zero weights gives Next(0, 0), which is 0; nothing matches and null
        // is returned.
        foreach (WeightedBuffStatusEffect weightedBuffStatusEffect in weightedStatusEffects)
        {
            if (randomValue < weightedBuffStatusEffect.weight)
            {
                selectedStatusEffect = weightedBuffStatusEffect;
                break;
            }
            randomValue -= weightedBuffStatusEffect.weight;
        }
        return selectedStatusEffect;
    }
}
