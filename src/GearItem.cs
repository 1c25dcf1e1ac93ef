/*
 * Holds the display state of one inventory entry: its image, glow, level and the unlocked, hidden
 * and skipped flags. UpdateItem reads these from game data, choosing a branch by iType. Both
 * constructors set the type, either an index or a PPSItem, and firstLoad, then call UpdateItem at
 * once. firstLoad gates one-time work such as fetching sprites; later calls mostly refresh levels
 * and flags. For several types the first call starts an asynchronous sprite load on
 * GameLogic.Instance and holds back OnItemUpdated; the load coroutine assigns Img and raises the
 * event when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using I2.Loc;
using Trisibo;

public class GearItem
{

    /// <summary>
    /// Raised at the end of UpdateItem unless that call started an asynchronous sprite load. In
    /// that case it is raised later by the load coroutine, once Img is set.
    /// </summary>
    public event System.Action OnItemUpdated;

    /// <summary>
    /// Selects the branch taken in UpdateItem, GetNumUnlocked and GetNumUnlockable, and decides
    /// whether itemIndex or ppsItem is the key that is read.
    /// </summary>
    public Struts.ItemType iType;
    /// <summary>
    /// Cast to a per-type enum (BossPPSItem, BiomeItem, SeasonalItem, ChestTreasure and others) and
    /// used directly as an index into GameData arrays, so it must be in range for iType.
    /// </summary>
    public int itemIndex;
    /// <summary>
    /// Read by the Equipment, SeasonalTreasure and OtherPPSItem branches. For Equipment it is
    /// replaced by the highest unlockable item in its chain.
    /// </summary>
    public PPSItem ppsItem;
    public bool unlocked;
    public bool hidden;
    /// <summary>
    /// Set by several branches. In the default case of GetNumUnlockable, an item that is skipped
    /// and still locked counts 0 instead of 1.
    /// </summary>
    public bool skipped;
    /// <summary>
    /// True after construction. Each branch clears it when it does its one-time work. The Boss
    /// branch clears it only for bosses that have a trophy, and MythicalItem never reads it.
    /// </summary>
    public bool firstLoad;
    public int level;
    public Sprite Img;
    public Sprite GlowImg;
    public Color GlowColor;
    /// <summary>
    /// Written only by the Boss branch, as the boss record count in text form.
    /// </summary>
    public string countLabel;

    /// <summary>
    /// For the types keyed by itemIndex. ppsItem stays null here, so types that read ppsItem need
    /// the other constructor.
    /// </summary>
    public GearItem(Struts.ItemType type, int index)
    {
        iType = type;
        itemIndex = index;
        firstLoad = true;
        UpdateItem();
    }
    /// <summary>
    /// For the types keyed by a PPSItem. itemIndex keeps its default of 0.
    /// </summary>
    public GearItem(Struts.ItemType type, PPSItem _ppsItem)
    {
        iType = type;
        ppsItem = _ppsItem;
        firstLoad = true;
        UpdateItem();
    }


    /// <summary>
    /// Returns the current unlock count. PPS-based types read the level stored for the item id,
    /// BiomeSpecific reads its stored level, and any other type gives 1 or 0 from unlocked.
    /// </summary>
    public int GetNumUnlocked()
    {
        switch (iType)
        {
            case Struts.ItemType.Equipment:
                return GameData.ppsItemLevels[ppsItem.itemId];
            case Struts.ItemType.SeasonalTreasure:
                return GameData.ppsItemLevels[ppsItem.itemId];
            case Struts.ItemType.BiomeSpecific:
                return (int)GameData.biomeItems[itemIndex];
            case Struts.ItemType.OtherPPSItem:
                return GameData.ppsItemLevels[ppsItem.itemId];
            default:
                return unlocked ? 1 : 0;
        }
    }

    /// <summary>
    /// Returns the maximum for the matching GetNumUnlocked. For example, BiomeSpecific at prestige
    /// level 2 returns 3. In the default case only a skipped, locked item drops out of the total.
    /// </summary>
    public int GetNumUnlockable()
    {
        switch (iType)
        {
            case Struts.ItemType.Equipment:
                return ppsItem.GetMaxTotalUnlockLevel();
            case Struts.ItemType.BiomeSpecific:
                return PrestigeController.Level + 1;
            case Struts.ItemType.Boss:
                return unlocked ? 1 : 0;
            default:
                return unlocked ? 1 : (skipped ? 0 : 1);
        }
    }

    /// <summary>
    /// Refreshes the fields for the current iType. The order matters in the SeasonalTreasure
    /// branch, where later rules override earlier ones. OnItemUpdated fires at the end only when
    /// fireEvent is still true.
    /// </summary>
    public void UpdateItem()
    {
        // Cleared when a branch hands the sprite to a load coroutine, so listeners are notified
        // once, after Img is set.
        bool fireEvent = true;
        switch (iType)
        {
            case Struts.ItemType.BossPPSItem:
                {
                    // Both unlocked and hidden follow from currLevel: any level above 0 makes the
                    // item visible and unlocked.
                    BossPPSItemData BPDatum = BossPPSItemData.BossPPSItemDataDict[(Struts.BossPPSItem)itemIndex];
                    unlocked = BPDatum.currLevel > 0;
                    hidden = BPDatum.currLevel <= 0;
                    level = BPDatum.currLevel;

                    Img = BPDatum.IconImage;
                }
                break;

            case Struts.ItemType.Equipment:
                {
                    // The stored level of the current chain item is read before ppsItem may be
                    // swapped below.
                    int levelCache = GameData.ppsItemLevels[ppsItem.itemId];

                    // As levels unlock, the chain can advance, so the shown item is re-resolved on
                    // every call.
                    PPSItem newItem = ppsItem.parentPPSEquipment.GetHighestUnlockablePPSItemInChain();


                    // Textures and levels are refetched only on the first load, when the chain
                    // item changed, or when the cached level no longer matches.
                    if (firstLoad || ppsItem != newItem || levelCache != level )
                    {
                        ppsItem = newItem;
                        firstLoad = false;
                        hidden = false;

                        // level becomes the total across the whole equipment chain. unlocked is
                        // therefore true if any item in the chain has a level.
                        level = ppsItem.parentPPSEquipment.GetTotalAmountOfLevelsUnlocked();
                        unlocked = level != 0;

                        PPSGear.GetTextures(ppsItem, out Img, out GlowImg, out GlowColor, true);

                    }

                }





                break;

            case Struts.ItemType.BiomeSpecific:

                // On the first load, a cached sprite is used directly. Otherwise the sprite loads
                // asynchronously and the event waits for it.
                if (firstLoad)
                {
                    firstLoad = false;
                    hidden = false;

                    if (PPSBiomeItems.HasSpriteCached((BiomeItem)itemIndex))
                    {
                        Img = PPSBiomeItems.GetSprite((BiomeItem)itemIndex);
                    }
                    else
                    {
                        fireEvent = false;
                        GameLogic.Instance.StartCoroutine(WaitAssetLoadedDirect(PPSBiomeItems.GetspriteAsync((BiomeItem)itemIndex)));
                    }

                }

                // Refreshed on every call. A stored level of 0 leaves the item locked.
                unlocked = (int)GameData.biomeItems[itemIndex] > 0;
                level = (int)GameData.biomeItems[itemIndex];
                break;

            case Struts.ItemType.SeasonalItem:

                // Same first-load pattern as BiomeSpecific, using the seasonal icon cache.
                if (firstLoad)
                {
                    firstLoad = false;
                    hidden = false;

                    if (SeasonalGear.IsIconCached((SeasonalItem)itemIndex))
                    {
                        Img = SeasonalGear.GetItemImg((SeasonalItem)itemIndex);
                    }
                    else
                    {
                        fireEvent = false;
                        GameLogic.Instance.StartCoroutine(WaitAssetLoadedDirect(SeasonalGear.GetItemImageAsync((SeasonalItem)itemIndex)));
                    }


                }

                // Read from seasonalItemLevels on every call, independent of firstLoad.
                unlocked = (int)GameData.seasonalItemLevels[itemIndex] > 0;
                level = (int)GameData.seasonalItemLevels[itemIndex];
                break;

            case Struts.ItemType.SeasonalTreasure:

                // unlocked is taken from the item's own level on every call. The sprite, by
                // contrast, is always loaded asynchronously on the first call.
                unlocked = ppsItem.GetLevel() > 0;

                if (firstLoad)
                {
                    // This chained assignment clears both firstLoad and hidden.
                    firstLoad = hidden = false;
                    fireEvent = false;
                    GameLogic.Instance.StartCoroutine(WaitAssetLoadedDirect(ppsItem.spriteImage.LoadAsync()));

                }

                //for now event treasures are all hidden after being won/lost
                if (itemIndex == (int)Struts.ChestTreasure.Gifts) { skipped = true; }

                if (itemIndex == (int)Struts.ChestTreasure.GreenGem && unlocked) //ready to show green gem, so unskip and unhide it
                {
                    hidden = false;
                    skipped = false;
                }

                // This check runs last, so it overrides both the Gifts rule and the green gem
                // unhide above.
                if (ppsItem.shouldHideInInventory == true) //boss winning easter egg
                {
                    hidden = true;
                    skipped = true;
                }
                break;

            case Struts.ItemType.OtherPPSItem:

                // Same as SeasonalTreasure, without the chest-specific visibility rules.
                unlocked = ppsItem.GetLevel() > 0;

                if (firstLoad)
                {
                    firstLoad = hidden = false;
                    fireEvent = false;
                    GameLogic.Instance.StartCoroutine(WaitAssetLoadedDirect(ppsItem.spriteImage.LoadAsync()));
                }

                if (ppsItem.shouldHideInInventory == true) //boss winning easter egg
                {
                    hidden = true;
                    skipped = true;
                }
                break;

            case Struts.ItemType.Boss:

                // Bosses without a trophy, or whose trophy already exists, are marked skipped, and
                // their level and image are left untouched.
                BossData currentBossData = BossControllerNew.GetBossData((BossType)itemIndex);

                if (!currentBossData.HasTrophy || currentBossData.TrophyAlreadyExists)
                {
                    skipped = true;

                }
                else
                {
                    // The record count drives unlocked, hidden and level. For example, 3 recorded
                    // wins give level 3, and countLabel becomes "3" when the count changes.
                    int recordVal = RecordsController.GetIntRecord(currentBossData.BossRecord);
                    unlocked = recordVal > 0;
                    hidden = !unlocked;

                    if (firstLoad || level != recordVal)
                    {
                        firstLoad = false;
                        level = recordVal;
                        Img = currentBossData.CurrentTrophySprite();
                        countLabel = RecordsController.GetIntRecord(currentBossData.BossRecord).ToString();
                    }
                }

                break;

            case Struts.ItemType.Treasure:

                if (firstLoad)
                {
                    firstLoad = hidden = false;
                    fireEvent = false;
                    // The path is treasureTexPath plus the ChestTreasure value's name, because
                    // concatenating an enum with a string uses its name.
                    GameLogic.Instance.StartCoroutine(WaitAssetLoadedDirect(Resources.LoadAsync<Sprite>(PPSGear.treasureTexPath + (Struts.ChestTreasure)itemIndex)));
                }

                // Treasure entries are stored as objects holding a bool. There is no level for
                // this type.
                unlocked = (bool)GameData.chestTreasures[itemIndex];
                break;

            case Struts.ItemType.Companion:

                if (firstLoad)
                {
                    firstLoad = hidden = false;
                    fireEvent = false;
                    // Companion sprites are loaded the same way, from companTexPath plus the
                    // PPSCompanion name.
                    GameLogic.Instance.StartCoroutine(WaitAssetLoadedDirect(Resources.LoadAsync<Sprite>(PPSGear.companTexPath + (Struts.PPSCompanion)itemIndex)));
                }

                // Refreshed on every call from ppsCompanionLevels.
                unlocked = (int)GameData.ppsCompanionLevels[itemIndex] > 0;
                level = (int)GameData.ppsCompanionLevels[itemIndex];
                break;
            case Struts.ItemType.Legacy:

                // The relic check runs only on the first load. Later calls leave unlocked and
                // skipped as they were.
                if (firstLoad)
                {
                    firstLoad = false;

                    // Any relic with a level above 0 is enough to unlock this entry.
                    for (int i = 0; i < GameData.legacyRelicLevels.Length; i++)
                    {
                        if ((int)GameData.legacyRelicLevels[i] > 0)
                        {
                            unlocked = true;
                        }
                    }

                    skipped = !unlocked;

                    // The sprite is loaded only when unlocked. Otherwise Img stays unset and the
                    // event fires immediately.
                    if (unlocked)
                    {
                        fireEvent = false;
                        GameLogic.Instance.StartCoroutine(WaitAssetLoadedDirect(Resources.LoadAsync<Sprite>(PPSGear.treasureTexPath + "legacyRelic")));
                    }
                }
               
                break;

            case Struts.ItemType.RareKey:
                // Same cached-or-asynchronous icon pattern as BiomeSpecific.
                if (firstLoad)
                {
                    firstLoad = false;

                    if (RareKeyItems.IsIconCached((RareKey)itemIndex))
                    {
                        Img = RareKeyItems.GetKeyIcon((RareKey)itemIndex);
                    }
                    else 
                    {
                        fireEvent = false;
                        GameLogic.Instance.StartCoroutine(WaitAssetLoadedDirect(RareKeyItems.GetKeyIconAsync((RareKey)itemIndex)));
                    }
                }

                // Refreshed on every call, and locked keys are skipped.
                unlocked = (bool)GameData.rareKeyLevels[itemIndex];
                skipped = !unlocked;
                break;

            case Struts.ItemType.MythicalItem:

                // Nothing here is gated by firstLoad: icon, unlock state and skip flag are re-read
                // on every call.
                var mythicalIndex = (MythicalPPSItemType)itemIndex;
                var mythicalDef = MythicalBlockController.MythicalItemDefinitions[mythicalIndex];

                Img = mythicalDef.Icon;
                unlocked = mythicalDef.playerData.Level > 0;
                // Mythical items stay skipped until prestige level is above 0.
                skipped = PrestigeController.Level <= 0;

                break;
        }

        if (fireEvent && OnItemUpdated != null)
        {
            OnItemUpdated();
        }

    }

    IEnumerator WaitAssetLoaded(AsyncOperation op)
    {
        while (!op.isDone)
        {
            yield return null;
        }

        UpdateItem();

        if (OnItemUpdated != null)
        {
            OnItemUpdated();
        }
    }

    /// <summary>
    /// Polls once per frame until the request finishes, then sets Img from the loaded asset and
    /// notifies listeners. If nothing loaded, Img becomes null.
    /// </summary>
    IEnumerator WaitAssetLoadedDirect(ResourceRequest rr)
    {
        while (!rr.isDone)
        {
            yield return null;
        }
        this.Img = (Sprite)rr.asset;
        if (OnItemUpdated != null)
        {
            OnItemUpdated();
        }
    }

    /// <summary>
    /// Same as the ResourceRequest overload, for the DelayedAsset request type.
    /// </summary>
    IEnumerator WaitAssetLoadedDirect(DelayedAsset.AsyncLoadRequest asyncLoadRequest)
    {
        while (!asyncLoadRequest.IsDone)
        {
            yield return null;
        }
        this.Img = (Sprite)asyncLoadRequest.Asset;
        if (OnItemUpdated != null)
        {
            OnItemUpdated();
        }
    }


}
