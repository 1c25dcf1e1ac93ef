/*
 * Pairs a single BossType with a single BlockIndex, as serializable plain data.
 */
using System;

using UnityEngine;

[Serializable]
public struct BossToBlockMap
{ 
    public BossType boss;
    public BlockIndex block;
}
