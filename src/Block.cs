using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// One kind of block of a biome: how often it is drawn (its weight, raised by Luck through its
/// luck weight) and how much damage breaks it. The balance defines these; the art (wall and break
/// materials, mesh) comes from the block's resource when the biome is set up and is not saved.
/// </summary>
public class Block
{
    public BlockIndex BlockType;
    public int BlockBaseWeight;
    public float BlockBaseLuckWeight;
    public double BlockBaseHealth;
    public BlockBreakType BlockBreakType;

    [JsonIgnore] public List<Material> BlockWallMaterial = new List<Material>();
    [JsonIgnore] public Material BlockWallMaterialBlacklist;
    [JsonIgnore] public Material LastBlockWallSet;
    [JsonIgnore] public List<Material> BlockBreakMaterial = new List<Material>();
    [JsonIgnore] public Mesh BlockMesh;
    [JsonIgnore] public Vector2 materialOffsetRate;
}
