using UnityEngine;

/// <summary>What the interface shows of a block: its icon, the biome it comes from and its kind.</summary>
public class BlockData : ScriptableObject
{
    public BlockIndex BlockType;
    public Biomes BiomeAffinity;
    public Sprite Icon;
    public bool isRareBlock;
    public bool isBossSoul;
    public bool isMythicalBlock;
    public bool isSpecialBlock;
}
