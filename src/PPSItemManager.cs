/*
 * Answers item queries against the catalog held by the PPSItemManagerData singleton, records level
 * increases in GameData.ppsItemLevels, and turns those levels into save records and one
 * concatenated string. On instance init it subscribes to biome unlocks. When a prestige biome is
 * first unlocked, it grants that biome's weapons and armor starting levels derived from the lowest
 * owned level in each equipment group outside prestige biomes. Getters return null rather than
 * throwing for unknown ids, seasons or tags.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Fentetix;

public class PPSItemManager : M8.SingletonBehaviour<PPSItemManager> {
    #region General Methods
    public bool IsPPSItemUnlocked(string id) {
	PPSItem item = GetPPSItemForId(id);
	int itemLevel = item.GetLevel();

	// A level of 0 or lower counts as locked.
	return itemLevel > 0;
    }
    #endregion

    #region Getters
    public PPSItem GetPPSItemForId(string id) {
	if (ScriptableSingleton<PPSItemManagerData>.Instance.allPPSItems.ContainsKey(id)) {
	    return ScriptableSingleton<PPSItemManagerData>.Instance.allPPSItems[id];
	}

	return null;
    }

    public List<PPSItem> GetPPSItemsForSeason(SpecialEvent specialEvent, bool shouldCheckAchievementChecks = false) {
	// With the flag set, a new list is built without items marked to skip achievement checks;
	// without it, the stored list itself is returned, so changes to it alter the catalog.
	if (shouldCheckAchievementChecks && ScriptableSingleton<PPSItemManagerData>.Instance.seasonalPPSItems.ContainsKey(specialEvent)) {
	    List<PPSItem> seasonalPPSItem = ScriptableSingleton<PPSItemManagerData>.Instance.seasonalPPSItems[specialEvent];
	    List<PPSItem> returnData = new List<PPSItem>();

	    foreach(var ppsItem in seasonalPPSItem) {
		if (!ppsItem.shouldSkipAchievementCheck) {
		    returnData.Add(ppsItem);
		}
	    }

	    return returnData;
	}

	if (ScriptableSingleton<PPSItemManagerData>.Instance.seasonalPPSItems.ContainsKey(specialEvent)) {
	    return ScriptableSingleton<PPSItemManagerData>.Instance.seasonalPPSItems[specialEvent];
	}

	// A season with no entry gives null, not an empty list.
	return null;
    }

    public List<PPSItem> GetPPSItemsForTag(string tag) {
	if (ScriptableSingleton<PPSItemManagerData>.Instance.ppsItemsTagDictionary.ContainsKey(tag)) {
	    return ScriptableSingleton<PPSItemManagerData>.Instance.ppsItemsTagDictionary[tag];
	}

	return null;
    }

    public List<PPSItem> GetAllSeasonalPPSItems() {
	return ScriptableSingleton<PPSItemManagerData>.Instance.allSeasonalItems;
    }
    #endregion

    #region Custom Methods
    public static void IncrementItem(string ppsItemId, int level = 1, bool shouldPlayPurchaseAudio = false) {
	IncrementItem(M8.SingletonBehaviour<PPSItemManager>.instance.GetPPSItemForId(ppsItemId), level, shouldPlayPurchaseAudio);
    }

    public static void IncrementItem(PPSItem ppsItem, int level = 1, bool shouldPlayPurchaseAudio = false) {
	// A first increment creates the entry at 0, so a first purchase with the default level ends at
	// level 1.
	if (!GameData.ppsItemLevels.ContainsKey(ppsItem.itemId)) {
	    GameData.ppsItemLevels.Add(ppsItem.itemId, 0);
	}

	GameData.ppsItemLevels[ppsItem.itemId] += level;

	// Runs after the new level is written, so it sees the updated value.
	GameData.updatePPS();

        if (shouldPlayPurchaseAudio) {
	   AudioController.Play(ppsItem.audioToPlayWhenPurchased);
        }
    }
    #endregion

    #region Serialize Data
    public static List<PPSItemSaveData> SerializeData(EncryptPrefs encPrefs = null) {
	List<PPSItemSaveData> returnData = new List<PPSItemSaveData>();
	if (encPrefs != null) {
	    // With encrypted prefs given, their stored list is returned as is and the live levels in
	    // GameData are not read.
	    return encPrefs.ppsItems;
	}

  	foreach (KeyValuePair<string, int> ppsItemPair in GameData.ppsItemLevels) {
	    returnData.Add(new PPSItemSaveData(ppsItemPair.Key, ppsItemPair.Value));
  	}

	return returnData;
    }

    public static string GetHashedContent(EncryptPrefs encPrefs) {
	var ppsItems = SerializeData(encPrefs);
	var hashedContent = "";
	// Records are joined in list order with no separator, so an id "a" at level 12 followed by id
	// "b" at level 3 gives "a12b3".
	foreach (var ppsItemData in ppsItems) {
	    hashedContent = hashedContent + ppsItemData.GetStringContent();
	}

	return hashedContent;
    }
    #endregion

    #region Event Handlers
    protected override void OnInstanceInit() {
	base.OnInstanceInit();

	// Removing before adding keeps exactly one subscription even if init runs more than once.
	BiomeController.OnBiomeUnlock -= CheckForPrestigeGearUpdates;
	BiomeController.OnBiomeUnlock += CheckForPrestigeGearUpdates;
    }

    private void CheckForPrestigeGearUpdates(Biomes biomeUnlocked, bool isFirstUnlockBiome) {
	// Gear is granted only on a biome's first unlock and only at prestige level 5 or above.
	if (isFirstUnlockBiome && PrestigeController.Level >= 5) {

            BiomeData biomeSO = M8.SingletonBehaviour<BiomeController>.instance.GetBiomeScriptableObjectData(biomeUnlocked);

	    if (biomeSO.IsPrestigeBiome) {
		// Maps each equipment group to the lowest level among its owned weapons and armor from
		// non-prestige biomes.
		var equipTable = new Dictionary<PPSEquipment, int>();

                foreach (KeyValuePair<string, int> ppsItemPair in GameData.ppsItemLevels) {
                    PPSItem currentPPSItem = M8.SingletonBehaviour<PPSItemManager>.instance.GetPPSItemForId(ppsItemPair.Key);

		    // Ids no longer in the catalog and items with no biome data are skipped, so they never
		    // shape the granted level.
		    if (currentPPSItem != null && currentPPSItem.biomeData != null && !currentPPSItem.biomeData.IsPrestigeBiome) {
			if (currentPPSItem.isArmor || currentPPSItem.isWeapon) {
			    // The first item seen seeds its group's entry and later lower levels replace it,
			    // so levels 4, 2 and 6 leave 2.
			    if (!equipTable.ContainsKey(currentPPSItem.parentPPSEquipment.ppsEquipment)) {
				equipTable[currentPPSItem.parentPPSEquipment.ppsEquipment] = ppsItemPair.Value;
			    }

			    if (ppsItemPair.Value < equipTable[currentPPSItem.parentPPSEquipment.ppsEquipment]) {
				equipTable[currentPPSItem.parentPPSEquipment.ppsEquipment] = ppsItemPair.Value;
			    }
			}
		    }
		}

		foreach (PPSEquipmentData ppsEquipData in ScriptableSingleton<PPSEquipmentManagerData>.Instance.ppsEquipmentDataCollection) {
		    foreach (PPSItem currentPPSItem in ppsEquipData.ppsEquipments) {
			// Only items belonging to the newly unlocked biome, whose group has an owned level
			// recorded, are granted.
			if (currentPPSItem.biomeData != null && currentPPSItem.biomeData == biomeSO && equipTable.ContainsKey(currentPPSItem.parentPPSEquipment.ppsEquipment)) {
			    // Lowest group level minus the biome's required prestige minus one, floored at 0:
			    // a minimum of 10 with a requirement of 3 gives 6, while a minimum of 3 gives 0.
			    var ppsItemLevel = Math.Max(0, equipTable[currentPPSItem.parentPPSEquipment.ppsEquipment] - currentPPSItem.biomeData.PrestigeRequiredToUnlock - 1);

                            // A grant of 0 still creates the item's entry at level 0 and reruns
                            // the update.
                            IncrementItem(currentPPSItem, ppsItemLevel);
			}
		    }
		}
	    }
	}
    }
    #endregion
}
