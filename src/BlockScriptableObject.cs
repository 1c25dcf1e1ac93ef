/*
 * Defines a menu-created asset holding one block type's dig and break sounds, materials, mesh,
 * sparkle colours and a delayed-load wall effect, with helpers that pick a random sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Trisibo;
using Random = UnityEngine.Random;

[CreateAssetMenu(menuName = "PickCrafter/BlockResource")]
public class BlockScriptableObject : ScriptableObject
{
    public BlockIndex BlockType;
    public BlockBreakType BlockBreakType;
    public List<AudioClip> BlockDigAudio;
    public List<AudioClip> BlockBreakAudio;
    public List<Material> BlockBreakMaterial;
    public Mesh BlockBreakMesh;
    public List<Material> BlockWallMaterial;
    public Material BlackListBlockMaterial;
    public bool HasSparkleColors;
    public Gradient gradientColor;
    public Vector2 materialOffsetRate;

    [DelayedAssetType(typeof(GameObject))]
    public DelayedAsset BlockWallEffect;

    public AudioClip GetRandomDigAudio()
    {
        // An empty list gives null, and Random.Range's int overload excludes its upper bound, so
        // every index from 0 to Count-1 can be picked.
        if (BlockDigAudio.Count == 0) return null;
        return BlockDigAudio[Random.Range(0, BlockDigAudio.Count)];
    }

    public AudioClip GetRandomBreakAudio()
    {
        if (BlockBreakAudio.Count == 0) return null;
        return BlockBreakAudio[Random.Range(0, BlockBreakAudio.Count)];
    }
}
