/*
 * Builds one store row from game data: name terms, sub label, cost, icons and a skipped flag,
 * chosen by iType in UpdateItem. Both constructors call UpdateItem at once. firstLoad and the
 * cached level decide when labels and images are rebuilt. UpdateItem finishes by clearing
 * firstLoad and calling UpdateCostProgress, which formats the cost labels against current
 * inventory; affordable makes the same comparison on demand. Branches that return early skip that
 * tail, so firstLoad stays true and the cost labels keep their previous text.
 */
using UnityEngine;
using I2.Loc;

public class GearStoreItem
{

    public Struts.ItemType iType;
    public int itemIndex;
    public PPSItem ppsItem;
    /// <summary>
    /// Reset to false at the start of every UpdateItem, so only the checks of the latest call
    /// decide it.
    /// </summary>
    public bool skipped = false;
    public bool showGUIpop;
    /// <summary>
    /// Set when an Equipment item adds 0 PPS.
    /// </summary>
    public bool fullsizeRow;

    bool firstLoad;
    public int level;
    /// <summary>
    /// The Boss branch uses -1 to mean no bunny wins yet. That keeps the branch rebuilding until a
    /// win is recorded.
    /// </summary>
    public int nextLevel;
    public int paramCount;

    /// <summary>
    /// Null means there is no cost: affordable returns true and UpdateCostProgress leaves the
    /// labels alone.
    /// </summary>
    public ItemCost iCost;

    /// <summary>
    /// Set only by the MythicalItem branch, together with a cyan color.
    /// </summary>
    public bool usesSpecialSubLabelColor;
    public Color SpecialSubLabelColor;


    //label stuff
    public bool useLoc = false;
    /// <summary>
    /// When true, the name is built from multiTerms instead of the single nameLocKey.
    /// </summary>
    public bool multiTermName = false;
    public string nameLocKey;
    public string[] multiTerms;

    public string label;
    public string subLabel;
    public string costLabel;
    /// <summary>
    /// The full cost as text, suffixed when it is above 9999. costLabel either equals it or shows
    /// "have/need".
    /// </summary>
    public string costLabelDenomenator;


    public Sprite blockImg;
    public Sprite itemImg;
    public Sprite glowImg;

    public Color GlowColor;

    public int originalListIndex;



    /// <summary>
    /// Compares the currency count to iCost.cost. For example, a 50-carrot cost with 49 carrots
    /// held gives false.
    /// </summary>
    public bool affordable
    {
        get
        {
            if (iCost == null)
                return true;

            // Runic is read from inventory here and then replaced on the next lines by
            // RunicDust.GetCount.
            int currency = (int) (GameData.activeBlockInventory[(int)iCost.currencyBlock]);

            //rune dust fringe case
            if (iCost.currencyBlock == BlockIndex.Runic)
                currency = RunicDust.GetCount();

            return currency >= iCost.cost;
        }
    }




    public GearStoreItem(Struts.ItemType type, int index)
    {
        iType = type;
        itemIndex = index;
        firstLoad = true;
        UpdateItem();
    }
    public GearStoreItem(Struts.ItemType type, PPSItem _ppsItem)
    {
        iType = type;
        ppsItem = _ppsItem;
        firstLoad = true;
        UpdateItem();
    }


    /// <summary>
    /// Re-derives the row for the current iType. Each branch either marks the row skipped, possibly
    /// returning early, or fills its cost, labels and images, while firstLoad or a level change
    /// limits how often they are rebuilt.
    /// </summary>
    public void UpdateItem()
    {

        skipped = false;
        // Shared by the Equipment and MythicalItem branches to compare against the cached level.
        int ppslvl = 0;
        switch (iType)
        {
            case Struts.ItemType.BossPPSItem:

                skipped = true;

                var bossPPSItem = (Struts.BossPPSItem)itemIndex;
                BossPPSItemData data = BossPPSItemData.BossPPSItemDataDict[bossPPSItem];
                // A new cost is created on every call, without the store discount.
                iCost = new ItemCost(data.costBlock, data.GetBlockCost(), false);
                blockImg = BlockLevelManager.BlockDataDict[data.costBlock].Icon;



                skipped = !data.ShowInStore();

                useLoc = true;
                nameLocKey = Localizer.GetTermKey(bossPPSItem);

                // At currLevel 2, for example, the name becomes the localized item name plus "3",
                // the level being bought.
                if (data.currLevel > 0)
                {
                    multiTermName = true;
                    multiTerms = new string[2];
                    multiTerms[0] = Localizer.GetLocalString(bossPPSItem);
                    multiTerms[1] = (data.currLevel + 1).ToString();
                }

                var currentPPS = data.GetPPSForLevel(data.currLevel);
                // The sub label shows the increase in PPS, not the total. For example, 10 PPS now
                // and 15 at the next level give "+5 PPS".
                var newPPS = data.GetPPSForLevel(data.currLevel + 1) - currentPPS;
                subLabel = "+" + newPPS.ToString() + " PPS";

                showGUIpop = true;
                // This text is overwritten by UpdateCostProgress at the end of the method.
                costLabel = iCost.cost.ToString();
                itemImg = data.IconImage;



                break;

            case Struts.ItemType.Boss:

                // The row is built even when skipped. It is visible only during Easter and while
                // at least one carrot is held.
                if (((int)GameData.activeBlockInventory[(int)BlockIndex.Carrot]) < 1 || (EventController.ACTIVE_SEASON != SpecialEvent.Easter))
                {
                    skipped = true;
                }

                // The rebuild repeats while nextLevel is -1, so the silhouette turns into the full
                // portrait after the first win.
                if (firstLoad || nextLevel == -1)
                {
                    iCost = new ItemCost(BlockIndex.Carrot, 50, false);
                    blockImg = BlockLevelManager.BlockDataDict[iCost.currencyBlock].Icon;

                    string texPath = "Textures/Bosses/Bunny/BunnyPortrait";
                    if (RecordsController.GetIntRecord(Record.BunnyBossWins) == 0)
                    {
                        texPath += "Silhouette";
                        nextLevel = -1;
                    }
                    else
                    {
                        nextLevel = 0;
                    }
                    itemImg = Resources.Load<Sprite>(texPath);
                    // These labels are fixed text; useLoc is not set for this type.
                    label = "Summon Bunny Boss ";
                    subLabel = "Limited Time Event";
                }
                break;

            case Struts.ItemType.Equipment:

                if (ppsItem == null || ppsItem.parentPPSEquipment == null)
                {
                    skipped = true;
                    return;
                }

                // The level of the chain item currently held, before it is advanced below.
                ppslvl = GameData.ppsItemLevels[ppsItem.itemId];

                // On a rebuild, ppsItem is replaced by the next available item in its chain. From
                // then on, the level checks read that item's id.
                if (firstLoad || level != ppslvl)
                {
                    ppsItem = ppsItem.parentPPSEquipment.GetNextPPSItemAvailable();

                    // The row is skipped when the chain has no next item or the store hides that
                    // item.
                    if (ppsItem == null || ppsItem.parentPPSEquipment == null || !PPSGear.ShowInStore(ppsItem))
                    {
                        skipped = true;
                        return;
                    }


                    level = ppslvl;
                    nextLevel = level + 1;

                    useLoc = true;
                    multiTermName = true;

                    // Tiered gear gets three name parts: tier name, gear tier term and item name.
                    // At tier 0 the tier name is dropped.
                    int gearTier = ppsItem.GetTier();
                    if (gearTier > 0)
                    {
                        multiTerms = new string[3];
                        multiTerms[0] = ItemTiers.GetTierName(gearTier);
                        multiTerms[1] = ScriptLocalization.Get(ppsItem.gearTierTerm);
                        multiTerms[2] = ScriptLocalization.Get(ppsItem.nameTerm);
                    }
                    else
                    {
                        multiTerms = new string[2];
                        multiTerms[0] = ScriptLocalization.Get(ppsItem.gearTierTerm);
                        multiTerms[1] = ScriptLocalization.Get(ppsItem.nameTerm);
                    }


                    // The price is for nextLevel, the level about to be bought.
                    iCost = PPSGear.GetCostForPPS(ppsItem, nextLevel);
                    blockImg = BlockLevelManager.BlockDataDict[iCost.currencyBlock].Icon;


                    PPSGear.GetTextures(ppsItem, out itemImg, out glowImg, out GlowColor, false);


                    float ppsAmountUP = ppsItem.itemDamage;
                    subLabel = "+" + ppsAmountUP.ToString() + " PPS";
                    fullsizeRow = ppsAmountUP == 0;

                    showGUIpop = true;
                }



                break;

            case Struts.ItemType.BiomeSpecific:

                // Checked on every call, before the level cache. A hidden biome item returns
                // early.
                if (!PPSBiomeItems.ShowInStore((BiomeItem)itemIndex))
                {
                    skipped = true;
                    return;
                }

                int lvl = (int)GameData.biomeItems[itemIndex];

                if (firstLoad || level != lvl)
                {
                    level = lvl;
                    nextLevel = level + 1;

                    var biomeItem = (BiomeItem)itemIndex;

                    useLoc = true;
                    nameLocKey = Localizer.GetTermKey(biomeItem);

                    // At level 0, nextLevel is 1 and the plain name is shown. At level 2, the name
                    // is followed by "3".
                    if (nextLevel > 1)
                    {
                        multiTermName = true;
                        multiTerms = new string[2];
                        multiTerms[0] = Localizer.GetLocalString(biomeItem);
                        multiTerms[1] = nextLevel.ToString();
                    }

                    // Both values are totals for the given level, and their difference is the gain
                    // shown.
                    float currentAdded = PPSBiomeItems.GetPPSrateForItem(biomeItem, level);
                    float nextLevelPPSTotal = PPSBiomeItems.GetPPSrateForItem(biomeItem, nextLevel);
                    float additionPPS = nextLevelPPSTotal - currentAdded;
                    subLabel = "+" + additionPPS.ToString() + " PPS";

                    // The cost is requested for the item alone, with no level argument.
                    iCost = PPSBiomeItems.GetCost(biomeItem);
                    blockImg = BlockLevelManager.BlockDataDict[iCost.currencyBlock].Icon;

                    itemImg = PPSBiomeItems.GetSprite(biomeItem);
                    showGUIpop = true;

                }

                break;
            case Struts.ItemType.SeasonalTreasure:




                // Shown only while its season is active and only if it has a cost.
                if (EventController.ACTIVE_SEASON != ppsItem.season || !ppsItem.hasItemCost)
                {
                    skipped = true;
                    return;
                }

                iCost = ppsItem.GetItemCost();
                // Set on every call. On the first call, the first-load block below replaces it
                // with the percent boost text.
                if (ppsItem.doesAwardRunic)
                {
                    subLabel = "+50 Runic";
                }

                if (!ppsItem.IsAvailableToPurchase())
                {
                    skipped = true;
                    return;
                }

                if (firstLoad)
                {
                    useLoc = true;
                    nameLocKey = ppsItem.nameTerm;

                    // For example, a percentPPSBoost of 0.25 is shown as "+25% PPS".
                    subLabel = "+" + (ppsItem.percentPPSBoost * 100).ToString() + "% PPS";


                    blockImg = BlockLevelManager.BlockDataDict[iCost.currencyBlock].Icon;

                    // The sprite is loaded synchronously here, unlike in GearItem.
                    itemImg = ppsItem.spriteImage.Load() as Sprite;
                    showGUIpop = true;

                }


                break;

            case Struts.ItemType.StorePowerup:

                var powerupIndex = (Struts.StorePowerups)itemIndex;

                // LeafFall is offered only during the Harvest season.
                if (powerupIndex == Struts.StorePowerups.LeafFall && EventController.ACTIVE_SEASON != SpecialEvent.Harvest)
                {
                    skipped = true;
                    return;
                }

                // All powerups cost Runic. Two prices come from GameBalance and two are fixed. A
                // powerup not listed returns early, leaving cost and labels unset.
                switch (powerupIndex)
                {
                    case Struts.StorePowerups.CooldownRefresh:


                        iCost = new ItemCost(BlockIndex.Runic, GameBalance.gameBalance.cooldownRefreshCost, false);

                        break;
                    case Struts.StorePowerups.InstantMob:


                        iCost = new ItemCost(BlockIndex.Runic, GameBalance.gameBalance.mobSummonCost, false);

                        break;

                    case Struts.StorePowerups.LeafFall:

                        iCost = new ItemCost(BlockIndex.Runic, 15, false);
                        break;

                    case Struts.StorePowerups.GiftOfPicks:

                        iCost = new ItemCost(BlockIndex.Runic, 25, false);
                        break;

                    default:
                        return;
                }

                if (firstLoad)
                {
                    // The description is looked up under the name term key plus "_DESC".
                    string menuTextKey = Localizer.GetTermKey(powerupIndex);

                    label = ScriptLocalization.Get(menuTextKey);
                    subLabel = ScriptLocalization.Get(string.Concat(menuTextKey, "_DESC"));

                    blockImg = BlockLevelManager.BlockDataDict[iCost.currencyBlock].Icon;

                    // The image path is treasureTexPath plus the powerup's enum name.
                    itemImg = Resources.Load<Sprite>(PPSGear.treasureTexPath + powerupIndex);
                }
                break;

            case Struts.ItemType.MythicalItem:

                var mythicalIndex = (MythicalPPSItemType)itemIndex;

                // The row is skipped whenever the item cannot be upgraded.
                if(!MythicalBlockController.CanUpgradeItem(mythicalIndex)){
                    skipped = true;
                    return;
                }

                // Built on every call with the store discount on, so each call makes a new cost
                // and subscribes it to discount updates.
                iCost = new ItemCost(
                    MythicalBlockController.MythicalItemDefinitions[mythicalIndex].balanceDef.BlockCostType, 
                    MythicalBlockController.MythicalItemDefinitions[mythicalIndex].balanceDef.BlockCost, 
                    true);

                ppslvl = MythicalBlockController.MythicalItemDefinitions[mythicalIndex].playerData.Level;

                if (firstLoad || level != ppslvl)
                {
                    level = ppslvl;
                    nextLevel = level + 1;

                    useLoc = true;
                    nameLocKey = MythicalBlockController.MythicalItemDefinitions[mythicalIndex].TitleTermKey;

                    if (nextLevel > 1)
                    {
                        multiTermName = true;
                        multiTerms = new string[2];
                        multiTerms[0] = ScriptLocalization.Get(MythicalBlockController.MythicalItemDefinitions[mythicalIndex].TitleTermKey);
                        multiTerms[1] = nextLevel.ToString();
                    }

                    // The shown gain for the next level is formatted with SuffixifyDouble.
                    double additionPPS = MythicalBlockController.GetAdditionalPPSForMythicalItemNextLevel(mythicalIndex, MythicalBlockController.MythicalItemDefinitions[mythicalIndex].playerData.Level + 1);
                    subLabel = "+" + GUIUtil.SuffixifyDouble(additionPPS) + " PPS";
                    usesSpecialSubLabelColor = true;
                    SpecialSubLabelColor = Color.cyan;

                    blockImg = BlockLevelManager.BlockDataDict[iCost.currencyBlock].Icon;

                    itemImg = MythicalBlockController.MythicalItemDefinitions[mythicalIndex].Icon;

                    showGUIpop = true;

                }

                break;
        }

        // update flags and label text
        firstLoad = false;
        // Runs after any branch that did not return early, so the cost labels reflect the current
        // inventory.
        UpdateCostProgress();

    }


    /// <summary>
    /// Fills costLabelDenomenator and costLabel from iCost and the held currency.
    /// </summary>
    private void UpdateCostProgress()
    {
        if (iCost == null)
        {
            return;
        }
        // For example, 12000 is suffixed and 500 stays "500".
        costLabelDenomenator = iCost.cost > 9999 ? GUIUtil.SuffixifyFloat(iCost.cost) : iCost.cost.ToString();

        // If short, costLabel reads "have/need", for example "30/50". If affordable, it is just
        // the cost.
        int currency = (int)(GameData.activeBlockInventory[(int)iCost.currencyBlock]);
        if (currency >= iCost.cost)
        {
            costLabel = costLabelDenomenator;
        }
        else
        {
            costLabel = currency.ToString() + "/" + costLabelDenomenator;
        }
        //rune dust fringe case
        if (iCost.currencyBlock == BlockIndex.Runic)
            costLabel = iCost.cost.ToString();
    }


}
