using System.Collections.Generic;
using System.Linq;
using Fentetix;
using UnityEngine;

[CreateAssetMenu(menuName = "PickCrafter/BiomeManagerData")]
public class BiomeManagerData : ScriptableSingleton<BiomeManagerData>
{
    public Dictionary<int, BiomeData> mainBiomeIndexDictionary = new Dictionary<int, BiomeData>();
    public Dictionary<Biomes, BiomeData> allBiomeDictionary = new Dictionary<Biomes, BiomeData>();
    public List<BiomeData> biomeDataCollection;

    protected override void OnInit()
    {
        base.OnInit();

        PopulateBiomeIndexes();
    }

    private void PopulateBiomeIndexes()
    {
        mainBiomeIndexDictionary.Clear();
        allBiomeDictionary.Clear();
        foreach (var biome in biomeDataCollection)
        {
            if(biome.ShouldShowUI)
            {
                mainBiomeIndexDictionary.Add(biome.BiomeUIIndex, biome);
            }
            allBiomeDictionary.Add(biome.biomeType, biome);
        }
    }

    public void PopulateBiomeData()
    {
#if UNITY_EDITOR || DEBUG
        var biomes = Resources.LoadAll<BiomeData>("ScriptableObjects/BiomeData");
        biomeDataCollection = new List<BiomeData>(biomes);
        biomeDataCollection = biomeDataCollection.OrderBy(o => o.biomeIndex).ToList();
#endif
    }
}
