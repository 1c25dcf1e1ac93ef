using Fentetix;
using UnityEngine;

/// <summary>
/// Tells the gas compressor whether gas is present: the current biome's gas (GasControllerData)
/// and the block it compresses into.
/// </summary>
public class GasController : MonoBehaviour
{
    public static GasController instance;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    /// <summary>The block the current biome's gas compresses into; Dirt when the biome has no gas.</summary>
    public BlockIndex CurrentGasBlock
    {
        get
        {
            GasControllerData.GasData gas = CurrentGas();
            return gas == null ? default(BlockIndex) : gas.gasBlock;
        }
    }

    /// <summary>True when the current biome holds a gas.</summary>
    public bool HasGasPresent()
    {
        return CurrentGas() != null;
    }

    GasControllerData.GasData CurrentGas()
    {
        if (BiomeController.CurrentBiome == null)
            return null;
        return ScriptableSingleton<GasControllerData>.Instance.GetGasForBiome(BiomeController.CurrentBiome.biomeLocation);
    }
}
