using System;
using System.Collections.Generic;
using Fentetix;
using UnityEngine;

/// <summary>
/// The block in front of the pickaxe: its health, the hits on it and its breaking. A broken block
/// goes to the inventory (1 + BlockAdder, times BlockMultiplier when that is set) and the next
/// block is drawn from the current biome, or taken from the block stack when blocks were queued.
/// </summary>
public class BlockLevelManager
{
    static BlockLevelManager instance;
    static Dictionary<BlockIndex, BlockData> blockDataDict;
    static readonly List<BlockData> blockStack = new List<BlockData>();

    public static BlockLevelManager Instance
    {
        get
        {
            if (instance == null)
                instance = new BlockLevelManager();
            return instance;
        }
    }

    /// <summary>Every block's display data: the data assets, and a blank entry for a block without one.</summary>
    public static Dictionary<BlockIndex, BlockData> BlockDataDict
    {
        get
        {
            if (blockDataDict == null)
            {
                blockDataDict = new Dictionary<BlockIndex, BlockData>(ScriptableSingleton<BlockManagerData>.Instance.allBlockDictionary);
                foreach (BlockIndex block in Enum.GetValues(typeof(BlockIndex)))
                {
                    if (!blockDataDict.ContainsKey(block))
                    {
                        BlockData blank = ScriptableObject.CreateInstance<BlockData>();
                        blank.BlockType = block;
                        blank.Icon = Resources.Load<Sprite>("Textures/Blocks/" + block);
                        blockDataDict.Add(block, blank);
                    }
                }
            }
            return blockDataDict;
        }
    }

    /// <summary>Raised when a new block takes the broken one's place.</summary>
    public event Action BlockChange;
    /// <summary>Raised with the block that was broken.</summary>
    public event Action<BlockIndex> OnBlockBreak;

    /// <summary>The health left on the current block.</summary>
    public double CurrentBlockHealth { get; private set; }

    /// <summary>
    /// A hit of that much damage on the current block; a damage of -1 breaks it outright. Broken
    /// blocks are only counted while GameData.isBlockBreakDisabled is off, unless forced.
    /// </summary>
    public void BlockLevelHit(double damage = -1, bool force = false, string source = "", bool fromExplosion = false)
    {
        if (BiomeController.CurrentBiome == null || BiomeController.CurrentBiome.currentBlock == null)
            return;
        if (GameData.isBlockBreakDisabled && !force)
            return;
        CurrentBlockHealth = damage < 0 ? 0d : CurrentBlockHealth - damage;
        if (CurrentBlockHealth <= 0d)
            BreakCurrentBlock();
    }

    /// <summary>Breaks that many blocks one after another, each adding extraPerBlock more of its kind.</summary>
    public static void BreakBlocks(int count, int extraPerBlock, bool force = true, string source = "")
    {
        for (int i = 0; i < count; i++)
        {
            BlockIndex broken = BiomeController.CurrentBiome.currentBlock.BlockType;
            Instance.BlockLevelHit(-1, force, source);
            if (extraPerBlock > 0)
                GameData.AddBlockToInventory(broken, extraPerBlock, true, 1, false);
        }
    }

    /// <summary>Queues blocks to come next, before any drawn from the biome.</summary>
    public static void AddBlocksToStack(BlockData block, int count)
    {
        for (int i = 0; i < count; i++)
            blockStack.Add(block);
    }

    /// <summary>Empties the queue; with nextBlockToo the current block is drawn again as well.</summary>
    public static void ClearBlockStack(bool nextBlockToo)
    {
        blockStack.Clear();
        if (nextBlockToo)
            Instance.NextBlock();
    }

    /// <summary>The block's art (materials, mesh, sounds); a blank one when it has none.</summary>
    public BlockScriptableObject GetBlockResource(BlockIndex block)
    {
        return Resources.Load<BlockScriptableObject>("ScriptableObjects/BlockResources/" + block);
    }

    /// <summary>Heals the current block fully (the crack drawn on it goes).</summary>
    public void ResetCrack()
    {
        Block block = BiomeController.CurrentBiome == null ? null : BiomeController.CurrentBiome.currentBlock;
        CurrentBlockHealth = block == null ? 0d : block.BlockBaseHealth;
    }

    void BreakCurrentBlock()
    {
        BlockIndex broken = BiomeController.CurrentBiome.currentBlock.BlockType;
        int amount = 1 + (int)StatController.CalculatedStats[Stat.BlockAdder];
        if (StatController.CalculatedStats[Stat.BlockMultiplier] > 0)
            amount *= (int)StatController.CalculatedStats[Stat.BlockMultiplier];
        GameData.AddBlockToInventory(broken, amount);
        if (OnBlockBreak != null)
            OnBlockBreak(broken);
        NextBlock();
    }

    /// <summary>Puts the next block in front of the pickaxe: a queued one, else one drawn from the biome.</summary>
    public void NextBlock()
    {
        BiomeInstance biome = BiomeController.CurrentBiome;
        if (blockStack.Count > 0)
        {
            BlockIndex queued = blockStack[0].BlockType;
            blockStack.RemoveAt(0);
            biome.currentBlock = new Block { BlockType = queued, BlockBaseHealth = biome.AverageBlockHealth };
            BiomeInstance.SetArt(biome.currentBlock);
        }
        else
        {
            biome.currentBlock = biome.DrawBlock(ResourceManager.rand);
        }
        ResetCrack();
        if (ActiveQuadManager.Instance != null)
            ActiveQuadManager.ChangeBlockWallMaterial(biome.currentBlock);
        if (BlockChange != null)
            BlockChange();
    }

    // Block tracker
    /// <summary>
    /// Takes up to that many of a block of the biome out of the inventory (a scene tracker that
    /// counts those blocks off). A block that the biome does not have is left alone.
    /// </summary>
    public static void RemoveBlockFromBiomeForBlockTracker(Biomes biome, BlockIndex block, int amount)
    {
        Dictionary<BlockIndex, Block> blocks;
        if (!GameBalance.gameBalance.BiomeDef.TryGetValue(biome, out blocks) || !blocks.ContainsKey(block))
            return;
        int held = GameData.activeBlockInventory[(int)block];
        GameData.RemoveBlockFromInventory(block, Math.Min(amount, held));
    }
}
