/*
 * Holds one definition per mythical PPS item type, with its level, spawned object and save data.
 * MythicalItemDefinition is a struct, so every change reads a copy from MythicalItemDefinitions,
 * edits it and writes it back. The dictionary is static and built by UpdateMythicalItemDefinitions
 * from the inspector list and game balance; Start builds it only if it is still null. An item's
 * level is capped at the prestige level, and its PPS is the prestige PPS curve at that level times
 * the item's percent. Save data loaded outside the main scene is held and applied once the main
 * scene starts.
 */
using System;
using System.Collections.Generic;
using M8;
using UnityEngine;

[System.Serializable]
public struct MythicalItemDefinition
{
    public UnityEngine.Sprite Icon;
    public MythicalPPSItemType Type;
    public GameObject GameObjectToSpawn;
    /// <summary>
    /// This field and the non-serialized fields below are filled at run time, by the definition
    /// build and by upgrades and loads.
    /// </summary>
    [System.NonSerialized] public GameObject GameObjectInstance;
    [System.NonSerialized] public bool isGameObjectActivated;
    [System.NonSerialized] public MythicalBalanceStruct balanceDef;
    [System.NonSerialized] public MythicalStruct playerData;
    [System.NonSerialized] public string TitleTermKey;
    [System.NonSerialized] public string DescriptionTermKey;
    [System.NonSerialized] public string DeltaTermKey;
    public string ParamKey;

    /// <summary>
    /// Each of the five listed types returns the level itself as an integer delta; any other type
    /// gets the default struct.
    /// </summary>
    public MythicalDeltaStruct GetParamValuesOfLevel(int level)
    {
        if (Type == MythicalPPSItemType.LegendaryContraptionOfTheEnd)
        {
            return new MythicalDeltaStruct() { IntDelta = level, TypeOfDelta = MythicalDeltaEnumStruct.Integer };
        }

        if (Type == MythicalPPSItemType.DaringDoodadOfDiscovery)
        {
            return new MythicalDeltaStruct() { IntDelta = level, TypeOfDelta = MythicalDeltaEnumStruct.Integer };
        }

        if (Type == MythicalPPSItemType.DominatingDeviceOfIron)
        {
            return new MythicalDeltaStruct() { IntDelta = level, TypeOfDelta = MythicalDeltaEnumStruct.Integer };
        }

        if (Type == MythicalPPSItemType.FabledGuantletOfFire)
        {
            return new MythicalDeltaStruct() { IntDelta = level, TypeOfDelta = MythicalDeltaEnumStruct.Integer };
        }

        if (Type == MythicalPPSItemType.MythicalMachineOfFrost)
        {
            return new MythicalDeltaStruct() { IntDelta = level, TypeOfDelta = MythicalDeltaEnumStruct.Integer };
        }

        return default(MythicalDeltaStruct);
    }
}

public class MythicalBlockController : MonoBehaviour
{
    private static MythicalBlockController _instance;
    public List<MythicalItemDefinition> MythicalGameObjectsList;
    public static Dictionary<MythicalPPSItemType, MythicalItemDefinition> MythicalItemDefinitions;
    /// <summary>
    /// Holds loaded data until the main scene starts and InitDataSceneLoad applies it.
    /// </summary>
    public static List<MythicalStruct> MythicalItemsToStoreFromSave;
    public static MythicalBlockController Instance => _instance;

    public static event Action OnMythicalMachineUpgrade;

    /// <summary>
    /// Unsubscribes itself first, so each deferred load is applied only once.
    /// </summary>
    static void InitDataSceneLoad()
    {
        SceneController.OnMainSceneStart -= InitDataSceneLoad;
        DeserializeMythicItems(MythicalItemsToStoreFromSave);
    }

    /// <summary>
    /// The first instance wins; later copies destroy their whole GameObject.
    /// </summary>
    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            _instance = this;
        }
    }

    void Start()
    {
        if (MythicalItemDefinitions == null)
        {
            UpdateMythicalItemDefinitions();
        }
    }

    public void UpdateMythicalItemDefinitions()
    {
        // A new dictionary each call drops every level and spawned-object reference set before.
        MythicalItemDefinitions = new Dictionary<MythicalPPSItemType, MythicalItemDefinition>();

        foreach (var gameObjectsListAsset in MythicalGameObjectsList)
        {
            // The foreach variable is read-only, so the fields are set on a copy.
            var gameObjectAssetCopy = gameObjectsListAsset;
            gameObjectAssetCopy.playerData = new MythicalStruct() { Level = 0, Type = gameObjectsListAsset.Type };
            // mythicItemBalance must hold an entry for every type in the list, or the lookup
            // throws.
            gameObjectAssetCopy.balanceDef = GameBalance.gameBalance.mythicItemBalance[gameObjectsListAsset.Type];
            var baseKey = Localizer.GetTermKey(gameObjectsListAsset.Type);
            gameObjectAssetCopy.TitleTermKey = baseKey;
            gameObjectAssetCopy.DescriptionTermKey = baseKey + "_DESCRIPTION";
            gameObjectAssetCopy.DeltaTermKey = baseKey + "_DELTA";

            // Add throws if the inspector list holds the same type twice.
            MythicalItemDefinitions.Add(gameObjectsListAsset.Type, gameObjectAssetCopy);
        }
    }


    /// <summary>
    /// Builds the definitions lazily through Instance if they are missing.
    /// </summary>
    public static bool CanUpgradeItem(MythicalPPSItemType itemType)
    {
        if (MythicalItemDefinitions == null)
        {
            Instance.UpdateMythicalItemDefinitions();
        }

        // Upgrading is allowed only while the level is below the prestige level: level 3 at
        // prestige 3 returns false.
        if (MythicalItemDefinitions[itemType].playerData.Level >= PrestigeController.Level)
        {
            return false;
        }

        return true;
    }

    public static void UpgradeMythicItem(MythicalPPSItemType itemType)
    {
        var itemCopy = MythicalItemDefinitions[itemType];

        // The first upgrade spawns the item's object; the End contraption also runs its award.
        if (MythicalItemDefinitions[itemType].playerData.Level == 0 && !MythicalItemDefinitions[itemType].isGameObjectActivated)
        {
            itemCopy.GameObjectInstance =
                GameObject.Instantiate(MythicalItemDefinitions[itemType].GameObjectToSpawn);
            itemCopy.isGameObjectActivated = true;
            MythicalItemDefinitions[itemType] = itemCopy;
            if (itemType == MythicalPPSItemType.LegendaryContraptionOfTheEnd)
            {
                var LCOscript = itemCopy.GameObjectInstance.GetComponent<LegendaryContraptionOfTheEndScript>();
                if (LCOscript != null)
                {
                    LCOscript.AwardContraption();
                }
            }
        }

        // If the item is capped, the level stays the same, but the event and the PPS update still
        // fire.
        if (CanUpgradeItem(itemType))
        {
            // Re-read after the write-back above, so the new object instance and flag are kept.
            itemCopy = MythicalItemDefinitions[itemType];
            itemCopy.playerData.Level += 1;
            MythicalItemDefinitions[itemType] = itemCopy;
        }

        OnMythicalMachineUpgrade?.Invoke();

        GameData.updatePPS();
    }

    /// <summary>
    /// Keeps the spawned object in step with the level: spawns it when the level is above 0 and
    /// none exists, and destroys it when the level is 0.
    /// </summary>
    public static void InstantiateGameObjectIfNeeded(MythicalPPSItemType mType)
    {
        if (MythicalItemDefinitions[mType].playerData.Level > 0)
        {
            if (!MythicalItemDefinitions[mType].isGameObjectActivated)
            {
                var mcopy = MythicalItemDefinitions[mType];
                mcopy.GameObjectInstance = GameObject.Instantiate(MythicalItemDefinitions[mType].GameObjectToSpawn);
                mcopy.isGameObjectActivated = true;
                MythicalItemDefinitions[mType] = mcopy;
            }
        }
        else if (MythicalItemDefinitions[mType].playerData.Level == 0)
        {
            if (MythicalItemDefinitions[mType].isGameObjectActivated)
            {
                if (MythicalItemDefinitions[mType].GameObjectInstance != null)
                {
                    Destroy(MythicalItemDefinitions[mType].GameObjectInstance);
                }

                var mcopy = MythicalItemDefinitions[mType];
                mcopy.isGameObjectActivated = false;
                MythicalItemDefinitions[mType] = mcopy;
            }
        }
    }

    /// <summary>
    /// Sums the PPS of every item at its current level; level 0 items contribute
    /// TotalPPSForPrestige(0) times their percent.
    /// </summary>
    public static double GetTotalMythicalPPSItemValues()
    {
        double sum = 0;

        foreach (var myth in MythicalItemDefinitions.Values)
        {
            var mythCopy = myth;
            sum += PickSyncController.TotalPPSForPrestige(mythCopy.playerData.Level) *
                   mythCopy.balanceDef.PPSPercentPrestige;
        }

        return sum;
    }

    /// <summary>
    /// The marginal gain is the PPS at nextLevel minus the PPS at nextLevel - 1, both scaled by the
    /// item's percent.
    /// </summary>
    public static double GetAdditionalPPSForMythicalItemNextLevel(MythicalPPSItemType mythicalItem, int nextLevel)
    {
        return PickSyncController.TotalPPSForPrestige(nextLevel) * MythicalItemDefinitions[mythicalItem].balanceDef.PPSPercentPrestige -
               PickSyncController.TotalPPSForPrestige(nextLevel - 1) * MythicalItemDefinitions[mythicalItem].balanceDef.PPSPercentPrestige;
    }

    public static double GetPPSForMythicalItem(MythicalPPSItemType mythicalItem, int level)
    {
        return PickSyncController.TotalPPSForPrestige(level) * MythicalItemDefinitions[mythicalItem].balanceDef.PPSPercentPrestige;
    }

    public static void RewardChestIfAllItemsLevel()
    {
        // The chest is due only when every item is exactly at the prestige level.
        if (MythicalItemDefinitions.Count == GiftOfConqCurrentProgress())
        {
            SummonGiftOfConqueror();
        }
    }

    public static bool GiftOfConquerorPending = false;
    public static void CheckForGiftOfConqueror()
    {
        if (GiftOfConquerorPending)
        {
            SummonGiftOfConqueror();
        }
    }

    /// <summary>
    /// Looks up every enum value, so a type missing from the inspector list throws here.
    /// </summary>
    public static bool CheckForAnyMachineUnlocked()
    {
        foreach (var mType in Enum.GetValues(typeof(MythicalPPSItemType)))
        {
            if (MythicalItemDefinitions[(MythicalPPSItemType)mType].playerData.Level > 0)
            {
                return true;
            }
        }
        return false;
    }

    public static int GiftOfConqCurrentProgress()
    {
        int sum = 0;
        // Counts items whose level equals the prestige level exactly.
        foreach (var item in MythicalItemDefinitions.Values)
        {
            if (item.playerData.Level == PrestigeController.Level)
            {
                sum += 1;
            }
        }

        return sum;
    }

    public static void SummonGiftOfConqueror()
    {
    }

    //This is to just spawn all the chests be it should be a circular flow, e.g. instead of this function call the next
    public static void AwardChestsForGiftOfConqueror(bool awardEnderPearl = false)
    {
        // first reset the pending state
        GiftOfConquerorPending = false;

        // Two stages: the supermagical premium chest opens first, and its callback calls back in
        // with true to open the ender chest. The record is counted only in the first stage.
        if (!awardEnderPearl)
        {
            var animator = M8.SingletonBehaviour<ChestController>.instance.StartChestOpen(ChestSize.supermagical_premium, false, false);
            // If no animator comes back, the ender chest stage never runs.
            if(animator != null)
            {
                animator.Callback = () => AwardChestsForGiftOfConqueror(true);
            }
            RecordsController.IncrementRecord(Record.GiftOfConquerorCollects);
        }
        else
            M8.SingletonBehaviour<ChestController>.instance.StartChestOpen(ChestSize.ender, false, true);
    }

    /// <summary>
    /// The list follows the dictionary's value order and holds only the player data.
    /// </summary>
    public static List<MythicalStruct> SerializeMythicItems()
    {
        var toBeSaved = new List<MythicalStruct>();
        foreach (var myth in MythicalItemDefinitions.Values)
        {
            toBeSaved.Add(myth.playerData);
        }

        return toBeSaved;
    }

    public static string GenerateStringFromSerializing()
    {
        // A fixed string in the same level-then-type layout that GenerateRealStringFromSerializing
        // builds, with every level 0.
        return "0LegendaryContraptionOfTheEnd0MythicalMachineOfFrost0DominatingDeviceOfIron0DaringDoodadOfDiscovery0FabledGuantletOfFire";
    }

    public static string GenerateRealStringFromSerializing(List<MythicalStruct> MythicalItemsToRead)
    {
        string finalString = "";
        if (MythicalItemsToRead != null && MythicalItemsToRead.Count > 0)
        {
            foreach (var myth in MythicalItemsToRead)
            {
                var mythCopy = myth;
                // Appends each level and then the type name: level 2 of MythicalMachineOfFrost
                // adds "2MythicalMachineOfFrost". A null or empty list gives "".
                finalString = finalString + mythCopy.Level + mythCopy.Type;
            }
        }

        return finalString;
    }

    public static void DeserializeMythicItems(List<MythicalStruct> MythicalItemsToStore)
    {
        // Outside the main scene the list is copied and the handler is removed before it is added,
        // so it is never subscribed twice.
        if (!SceneController.IsMainScene())
        {
            MythicalItemsToStoreFromSave = new List<MythicalStruct>(MythicalItemsToStore);

            SceneController.OnMainSceneStart -= InitDataSceneLoad;
            SceneController.OnMainSceneStart += InitDataSceneLoad;

            return;
        }

        // Each saved type must already be in the dictionary; the object is then spawned or
        // destroyed to match the loaded level.
        foreach (var mythData in MythicalItemsToStore)
        {
            var myth = MythicalItemDefinitions[mythData.Type];
            myth.playerData = mythData;
            MythicalItemDefinitions[mythData.Type] = myth;
            InstantiateGameObjectIfNeeded(mythData.Type);
        }
    }

    public static void Reset()
    {
        // Walks the enum values as ints from 0 to count - 1. Only items with a spawned object are
        // reset: the object is destroyed and the level is set to 0.
        int totalTypes = Enum.GetValues(typeof(MythicalPPSItemType)).Length;
        for (int i = 0; i < totalTypes; i++)
        {
            MythicalPPSItemType mythT = (MythicalPPSItemType)i;
            if (MythicalItemDefinitions.ContainsKey(mythT))
            {
                var mythicCopy = MythicalItemDefinitions[mythT];
                if (mythicCopy.isGameObjectActivated)
                {
                    var updatedMythDef = MythicalItemDefinitions[mythicCopy.Type];
                    Destroy(updatedMythDef.GameObjectInstance);
                    updatedMythDef.isGameObjectActivated = false;
                    updatedMythDef.playerData.Level = 0;
                    MythicalItemDefinitions[mythicCopy.Type] = updatedMythDef;
                }
            }
        }
    }
}
