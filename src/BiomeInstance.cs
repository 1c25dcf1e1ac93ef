using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The biome being mined: its blocks as the balance defines them, and the block now in front of
/// the pickaxe. The next block is drawn by weight, Luck raising the weight of the rarer blocks.
/// </summary>
public class BiomeInstance
{
    public Biomes biomeLocation;
    public Block currentBlock;

    Dictionary<BlockIndex, Block> blocks = new Dictionary<BlockIndex, Block>();

    public BiomeInstance(Biomes biome)
    {
        biomeLocation = biome;
        InitBlockData();
    }

    public Biomes getBiomeType()
    {
        return biomeLocation;
    }

    /// <summary>The mean health of the biome's blocks.</summary>
    public double AverageBlockHealth
    {
        get { return blocks.Count == 0 ? 0d : blocks.Values.Average(b => b.BlockBaseHealth); }
    }

    /// <summary>Takes the biome's blocks from the current balance, with their art from the block resources.</summary>
    public void InitBlockData()
    {
        Dictionary<BlockIndex, Block> defined;
        blocks = GameBalance.gameBalance.BiomeDef.TryGetValue(biomeLocation, out defined) ? defined : new Dictionary<BlockIndex, Block>();
        foreach (Block block in blocks.Values)
            SetArt(block);
        if (currentBlock != null && blocks.ContainsKey(currentBlock.BlockType))
            currentBlock = blocks[currentBlock.BlockType];
    }

    /// <summary>Gives the block the art of its resource (a blank material where it has none).</summary>
    public static void SetArt(Block block)
    {
        BlockScriptableObject resource = BlockLevelManager.Instance.GetBlockResource(block.BlockType);
        block.BlockBreakType = resource.BlockBreakType;
        block.BlockWallMaterial = resource.BlockWallMaterial.Count > 0 ? resource.BlockWallMaterial : new List<Material> { new Material((Shader)null) };
        block.BlockBreakMaterial = resource.BlockBreakMaterial.Count > 0 ? resource.BlockBreakMaterial : block.BlockWallMaterial;
        block.BlockWallMaterialBlacklist = resource.BlackListBlockMaterial;
        block.BlockMesh = resource.BlockBreakMesh;
        block.materialOffsetRate = resource.materialOffsetRate;
    }

    public bool HasBlocks
    {
        get { return blocks.Count > 0; }
    }

    /// <summary>Draws the next block: each block's chance is its weight plus Luck × its luck weight.</summary>
    public Block DrawBlock(System.Random rand)
    {
        float luck = StatController.CalculatedStats[Stat.Luck];
        List<Block> list = blocks.Values.ToList();
        double[] weights = list.Select(b => Math.Max(0d, b.BlockBaseWeight + luck * b.BlockBaseLuckWeight)).ToArray();
        double roll = rand.NextDouble() * weights.Sum();
        for (int i = 0; i < list.Count; i++)
        {
            if (roll < weights[i])
                return list[i];
            roll -= weights[i];
        }
        return list[list.Count - 1];
    }

    // Return reward
    /// <summary>
    /// The blocks the idle damage breaks in this biome in the given seconds: seconds × idle hit
    /// damage ÷ the average block health blocks, shared out by the blocks' weights (whole blocks
    /// only; blocks that get none are left out).
    /// </summary>
    public Dictionary<BlockIndex, int> BackgroundBlocks(int seconds)
    {
        Dictionary<BlockIndex, int> result = new Dictionary<BlockIndex, int>();
        double averageHealth = AverageBlockHealth;
        if (seconds <= 0 || averageHealth <= 0d || blocks.Count == 0)
            return result;
        double broken = seconds * IdleDamageController.currentIdleHitDamage / averageHealth;
        double totalWeight = blocks.Values.Sum(b => Math.Max(0, b.BlockBaseWeight));
        if (broken <= 0d || totalWeight <= 0d)
            return result;
        foreach (Block block in blocks.Values)
        {
            int count = (int)Math.Floor(broken * Math.Max(0, block.BlockBaseWeight) / totalWeight);
            if (count > 0)
                result[block.BlockType] = count;
        }
        return result;
    }
}
