using System;
using System.Collections.Generic;
using Fentetix;
using Trisibo;
using UnityEngine;

/// <summary>
/// The gases: which biome holds which gas block, and the compressor's icon for each. Loaded from
/// Resources/ScriptableObjects/GasControllerData.
/// </summary>
public class GasControllerData : ScriptableSingleton<GasControllerData>
{
    /// <summary>A gas: the block it compresses into and the biome where it is found.</summary>
    [Serializable]
    public class GasData
    {
        public BlockIndex gasBlock;
        public Biomes biome;
        /// <summary>The compressor's icon while it holds this gas.</summary>
        public DelayedAsset GasCompressorAbilityIcon;
    }

    public List<GasData> gases = new List<GasData>();
    /// <summary>The compressor's icon with an empty tank.</summary>
    public Sprite emptyGasCompressorIcon;

    /// <summary>The gas that compresses into the block, or null when the block is no gas.</summary>
    public GasData GetGasForBlockIndex(BlockIndex block)
    {
        foreach (GasData gas in gases)
        {
            if (gas.gasBlock == block)
                return gas;
        }
        return null;
    }

    /// <summary>The gas found in the biome, or null when it has none.</summary>
    public GasData GetGasForBiome(Biomes biome)
    {
        foreach (GasData gas in gases)
        {
            if (gas.biome == biome)
                return gas;
        }
        return null;
    }
}
