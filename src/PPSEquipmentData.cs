using System.Collections.Generic;
using UnityEngine;

/// <summary>One kind of equipment and its chain of items.</summary>
public class PPSEquipmentData : ScriptableObject
{
    public PPSEquipment ppsEquipment;
    public List<PPSItem> ppsEquipments = new List<PPSItem>();

    // store
    /// <summary>
    /// The item of the chain the store sells next: the first one, in chain order, whose biome is
    /// unlocked and that has a level left; null when there is none.
    /// </summary>
    public PPSItem GetNextPPSItemAvailable()
    {
        foreach (PPSItem item in ppsEquipments)
        {
            if (PPSGear.IsBiomeUnlocked(item) && item.IsAvailableToPurchase())
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>The last item of the chain whose biome is unlocked; the first item when none is.</summary>
    public PPSItem GetHighestUnlockablePPSItemInChain()
    {
        PPSItem highest = ppsEquipments.Count > 0 ? ppsEquipments[0] : null;
        foreach (PPSItem item in ppsEquipments)
        {
            if (PPSGear.IsBiomeUnlocked(item))
            {
                highest = item;
            }
        }
        return highest;
    }

    /// <summary>
    /// Links each item back to this chain once the data is loaded, as the asset's serialized
    /// reference does in the editor (PPSEquipmentManagerData.PopulatePPSEquipmentDataEditor), and
    /// to its biome's own data (the biome named by its biomeType).
    /// </summary>
    [System.Runtime.Serialization.OnDeserialized]
    void LinkItems(System.Runtime.Serialization.StreamingContext context)
    {
        foreach (PPSItem item in ppsEquipments)
        {
            item.parentPPSEquipment = this;
            if (item.biomeData != null)
                item.biomeData = Fentetix.ScriptableSingleton<BiomeManagerData>.Instance.allBiomeDictionary[item.biomeData.biomeType];
        }
    }

    /// <summary>The levels the player owns across the whole chain.</summary>
    public int GetTotalAmountOfLevelsUnlocked()
    {
        int total = 0;
        foreach (PPSItem item in ppsEquipments)
        {
            total += item.GetLevel();
        }
        return total;
    }
}
