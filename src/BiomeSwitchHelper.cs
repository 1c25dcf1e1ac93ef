/*
 * Runs the UnityEvent assigned to the current biome, or the default event when none matches. Start
 * builds a lookup from the list, subscribes to biome changes and fires once for the current biome.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BiomeSwitchHelper : MonoBehaviour
{
    public List<BiomeEvent> BiomeEvents = new List<BiomeEvent>();
    public UnityEvent DefaultBiomeEvent;
    private Dictionary<Biomes, UnityEvent> BiomeEventDict = new Dictionary<Biomes, UnityEvent>();

    private void Start()
    {
        foreach(BiomeEvent bEvent in BiomeEvents)
        {
            // Dictionary.Add throws on a second entry for the same biome, so each biome may appear
            // only once in BiomeEvents.
            BiomeEventDict.Add(bEvent.biomeLocation, bEvent.OnBiomeSwitched);
        }
        // Removing before adding keeps the handler from being attached twice.
        BiomeController.BiomeChange -= CheckBiome;
        BiomeController.BiomeChange += CheckBiome;
        CheckBiome();
    }


    private void OnDestroy()
    {
        BiomeController.BiomeChange -= CheckBiome;
    }

    private void CheckBiome()
    {
        Biomes biomeType = BiomeController.CurrentBiome.biomeLocation;
        if(BiomeEventDict.ContainsKey(biomeType))
        {
            BiomeEventDict[biomeType].Invoke();
        }
        else
        {
            DefaultBiomeEvent.Invoke();
        }
    }

    public void SetDefaultBiomeEvent()
    {
        DefaultBiomeEvent.Invoke();
    }

    [Serializable]
    public struct BiomeEvent
    {
        public Biomes biomeLocation;
        public UnityEvent OnBiomeSwitched;
    }
}
