using System.Collections.Generic;
using System.Linq;
using Fentetix;
using UnityEngine;

[CreateAssetMenu(menuName = "PickCrafter/BlockManagerData")]
public class BlockManagerData : ScriptableSingleton<BlockManagerData>
{
    public Dictionary<BlockIndex, BlockData> allBlockDictionary = new Dictionary<BlockIndex, BlockData>();
    public Dictionary<Biomes, List<BlockData>> allBiomeBlockDictionary = new Dictionary<Biomes, List<BlockData>>();
    public List<BlockData> blockDataCollection;

    protected override void OnInit()
    {
        base.OnInit();

        PopulateBlockData();
    }

    private void PopulateBlockData()
    {
        allBlockDictionary.Clear();
        allBiomeBlockDictionary.Clear();
        foreach (var block in blockDataCollection)
        {
            allBlockDictionary.Add(block.BlockType, block);
            if (!allBiomeBlockDictionary.ContainsKey(block.BiomeAffinity))
            {
                allBiomeBlockDictionary.Add(block.BiomeAffinity, new List<BlockData>());
            }

            if (!block.isBossSoul && !block.isMythicalBlock && !block.isSpecialBlock)
            {
                allBiomeBlockDictionary[block.BiomeAffinity].Add(block);
            }
        }
    }

    public void PopulateBlockDataEditor()
    {
#if UNITY_EDITOR || DEBUG
        var blocks = Resources.LoadAll<BlockData>("ScriptableObjects/BlockData");
        blockDataCollection = new List<BlockData>(blocks);
        blockDataCollection = blockDataCollection.OrderBy(o => (int)o.BlockType).ToList();
#endif
    }
}
