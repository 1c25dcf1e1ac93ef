using System.Collections.Generic;
using UnityEngine;
using Fentetix;
using System.Linq;
using System;
using PickCrafter.ItemSystem;
using PickCrafter.ItemSystem.Behaviors;

/// <summary>
/// Asset-backed singleton; OnInit rebuilds every lookup from ppsItemCollection, so the serialized
/// list is the only source of truth.
/// </summary>
[CreateAssetMenu(menuName = "PickCrafter/PPSItemManagerData")]
public class PPSItemManagerData : ScriptableSingleton<PPSItemManagerData>
{
    public List<PPSItem> ppsItemCollection = new List<PPSItem>();

    //Used for quick reference runtime strings in assets for all PPSItem data
    public Dictionary<string, PPSItem> allPPSItems = new Dictionary<string, PPSItem>();

    //Holds all armor items
    public List<PPSItem> allArmorItems = new List<PPSItem>();

    //Holds all weapon items
    public List<PPSItem> allWeaponItems = new List<PPSItem>();

    //Holds all items that are seasonal
    public List<PPSItem> allSeasonalItems = new List<PPSItem>();

    //Special Event key that holds a list of all seasonal items for that event
    public Dictionary<SpecialEvent, List<PPSItem>> seasonalPPSItems = new Dictionary<SpecialEvent, List<PPSItem>>();

    // Dictionary to hold all category tags with the dictionary key set to a category string
    public Dictionary<string, List<PPSItem>> ppsItemsTagDictionary = new Dictionary<string, List<PPSItem>>();

    //Holds old seasonal treasures data for conversion
    public Dictionary<SeasonalTreasure, PPSItem> oldSeasonalTreasures = new Dictionary<SeasonalTreasure, PPSItem>();

    protected override void OnInit()
    {
        base.OnInit();
        PopulatePPSItemData();
    }

    /// <summary>
    /// The catalogue names an equipment item by its id: that entry is the item of its equipment
    /// chain itself, as the asset's serialized reference is.
    /// </summary>
    [System.Runtime.Serialization.OnDeserialized]
    void LinkEquipmentItems(System.Runtime.Serialization.StreamingContext context)
    {
        foreach (PPSEquipmentData equipment in ScriptableSingleton<PPSEquipmentManagerData>.Instance.ppsEquipmentDataCollection)
        {
            foreach (PPSItem item in equipment.ppsEquipments)
            {
                int index = ppsItemCollection.FindIndex(entry => entry.itemId == item.itemId);
                if (index >= 0) ppsItemCollection[index] = item;
            }
        }
    }

    /// <summary>
    /// Indexes the serialized catalog into id, category, armor, weapon and season lookups.
    /// </summary>
    private void PopulatePPSItemData()
    {
        // Clean before populating
        allPPSItems.Clear();
        // Every collection is cleared first so a repeated init does not double-add items or throw
        // on duplicate keys.
        allArmorItems.Clear();
        allWeaponItems.Clear();
        seasonalPPSItems.Clear();
        allSeasonalItems.Clear();
        oldSeasonalTreasures.Clear();
        ppsItemsTagDictionary.Clear();

        // Build and populate all dictionaries
        foreach (PPSItem item in ppsItemCollection)
        {
            // A second asset with an id already listed is skipped, so the rebuild goes on.
            if (allPPSItems.ContainsKey(item.itemId)) continue;
            allPPSItems.Add(item.itemId, item);
            
            // Items with a null or empty category are left out of the tag dictionary rather than
            // grouped under an empty key.
            if(!string.IsNullOrEmpty(item.ppsItemCategory))
            {
                if(!ppsItemsTagDictionary.ContainsKey(item.ppsItemCategory))
                {
                    ppsItemsTagDictionary.Add(item.ppsItemCategory, new List<PPSItem>());
                }

                ppsItemsTagDictionary[item.ppsItemCategory].Add(item);
            }

            if (item.isArmor) { allArmorItems.Add(item); }

            if (item.isWeapon) { allWeaponItems.Add(item); }

            // Static-value seasonal items are kept out of every seasonal list and out of the
            // old-treasure map.
            if (item.IsSeasonal && !item.isPPSItemStaticValue)
            {
                if (!seasonalPPSItems.ContainsKey(item.season))
                {
                    seasonalPPSItems.Add(item.season, new List<PPSItem>());
                }

                if(item.hasOldSeasonalTreasureEnum)
                {
                    // Add throws if two seasonal items carry the same old SeasonalTreasure value.
                    oldSeasonalTreasures.Add(item.seasonalTreasure, item);
                }

                seasonalPPSItems[item.season].Add(item);

                allSeasonalItems.Add(item);
            }
        }
    }

    /// <summary>
    /// WARNING: ONLY make sure this is only used by the editor to populate the data in the editor. Otherwise this is an expensive function
    /// </summary>
    public void PopulatePPSItemDataEditor()
    {
        // Loads every PPSItem asset under the Resources path, which touches all of them at once.
        PPSItem[] allResourcePPSItems = Resources.LoadAll<PPSItem>("ScriptableObjects/PPSItem");

        ppsItemCollection = new List<PPSItem>(allResourcePPSItems);
        // Sorted by itemId so the serialized list has a stable order between editor runs.
        ppsItemCollection = ppsItemCollection.OrderBy(o => o.itemId).ToList();

        foreach (PPSItem ppsItem in allResourcePPSItems)
        {
            // Backslashes in name terms are turned into forward slashes so every term uses one
            // separator.
            if(ppsItem.nameTerm.Contains("\\"))
            {
                ppsItem.nameTerm = ppsItem.nameTerm.Replace("\\", "/");
            }
        }
    }
}
