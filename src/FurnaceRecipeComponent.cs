/*
 * Pairs a BlockIndex with an int count, as serializable plain data.
 */
using Fentetix;
using System;
using UnityEngine;

[Serializable]
public struct FurnaceRecipeComponent
{
    public BlockIndex block;
    public int number;
}
