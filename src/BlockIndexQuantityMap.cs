/*
 * Holds the data for one weighted entry: a BlockIndex with an IntRange, an int weight and three
 * bool flags.
 */
using Fentetix;
using System;
using UnityEngine;

[Serializable]
public struct BlockIndexQuantityMap
{
    public BlockIndex BlockIndexToUse;
    public IntRange NumberRange;
    public bool ShouldAlwaysDrop;
    public int Weight;
    public bool SkipMobDropAdder;
    public bool SkipSnowballDropAdder;
}
