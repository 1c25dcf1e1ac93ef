/*
 * Picks one UnityEvent from a weighted list and invokes it. Each pick first recomputes every
 * weight as BaseWeight plus the player's Luck stat times LuckWeight. A random number below the
 * total then walks the list subtracting weights until it falls inside one entry's band.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Newtonsoft.Json;

public class RandomEventHelper : MonoBehaviour
{
    [System.Serializable]
    public struct WeightedEvent
    {
        public UnityEngine.Events.UnityEvent EventInstance;
        public int BaseWeight;
        public int LuckWeight;
        /// <summary>
        /// Written by CalculateWeights before each pick, so Inspector values here are overwritten.
        /// </summary>
        [HideInInspector] public int CalculatedWeight;
    }

    public List<WeightedEvent> WeightedEvents = new List<WeightedEvent>();
    /// <summary>
    /// Holds the sum from the most recent CalculateWeights. GetRandomEvent relies on it being
    /// current.
    /// </summary>
    private int TotalWeight;

    public void StartWeightedEvent()
    {
        CalculateWeights();
        UnityEngine.Events.UnityEvent outcome = GetRandomEvent();
        if (outcome != null) outcome.Invoke(); 
    }

    private void CalculateWeights()
    {
        TotalWeight = 0;

        for (int i = 0; i < WeightedEvents.Count; i++)
        {
            WeightedEvent weightedEvent = WeightedEvents[i];
            // The result is cast to int, which truncates the fraction. BaseWeight 10, Luck 1.5 and
            // LuckWeight 3 give 14.5, stored as 14.
            weightedEvent.CalculatedWeight = (int)(weightedEvent.BaseWeight + StatController.CalculatedStats[Stat.Luck] * weightedEvent.LuckWeight);
            // List<T>'s indexer returns a copy of the struct, so the edited copy must be written
            // back or the new weight is lost.
            WeightedEvents[i] = weightedEvent;
            
            TotalWeight += weightedEvent.CalculatedWeight;
        }
    }

    private UnityEngine.Events.UnityEvent GetRandomEvent()
    {
        // The roll is meant to land in [0, TotalWeight), so each entry's band has the same width
        // as its weight.
        int weightedRandom = ResourceManager.rand.Next(0, TotalWeight);
        UnityEngine.Events.UnityEvent selectedEvent = null;

        foreach (WeightedEvent weightedEvent in WeightedEvents)
        {
            // Example: weights 3 and 5 with a roll of 4. 4 is not below 3, so it becomes 1, which
            // is below 5, and the second event is chosen.
            if (weightedRandom < weightedEvent.CalculatedWeight)
            {
                selectedEvent = weightedEvent.EventInstance;
                break;
            }
            weightedRandom -= weightedEvent.CalculatedWeight;
        }

        // Stays null when no band contains the roll, and the caller then invokes nothing.
        return selectedEvent;
    }
}
