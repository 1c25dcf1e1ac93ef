using System;
using System.Collections.Generic;
using Fentetix;

/// <summary>
/// The gear store: its rows (GameData.GearStoreItemList, which the store pip reads) and the buy of
/// a row, which spends the row's cost and raises its item.
/// </summary>
public static class GearStore
{
    // A gift of picks gives the picks per second of an hour.
    const int GiftOfPicksSeconds = 3600;

    /// <summary>
    /// Makes the store's rows afresh: one per equipment chain (selling its next item), per biome
    /// relic, per seasonal treasure, per power-up and per mythical machine.
    /// </summary>
    public static void UpdateRows()
    {
        var rows = new List<GearStoreItem>();
        foreach (PPSEquipmentData chain in ScriptableSingleton<PPSEquipmentManagerData>.Instance.ppsEquipmentDataCollection)
        {
            // A row reads the level of every item of its chain: one not bought yet is at 0.
            foreach (PPSItem item in chain.ppsEquipments)
                if (!GameData.ppsItemLevels.ContainsKey(item.itemId)) GameData.ppsItemLevels.Add(item.itemId, 0);
            rows.Add(new GearStoreItem(Struts.ItemType.Equipment, chain.ppsEquipments[0]));
        }
        foreach (BiomeItem item in Enum.GetValues(typeof(BiomeItem)))
            rows.Add(new GearStoreItem(Struts.ItemType.BiomeSpecific, (int)item));
        foreach (PPSItem item in PPSItemManager.instance.GetAllSeasonalPPSItems())
            rows.Add(new GearStoreItem(Struts.ItemType.SeasonalTreasure, item));
        foreach (Struts.StorePowerups powerup in Enum.GetValues(typeof(Struts.StorePowerups)))
            rows.Add(new GearStoreItem(Struts.ItemType.StorePowerup, (int)powerup));
        if (MythicalBlockController.MythicalItemDefinitions == null && MythicalBlockController.Instance != null)
            MythicalBlockController.Instance.UpdateMythicalItemDefinitions();
        if (MythicalBlockController.MythicalItemDefinitions != null)
            foreach (MythicalPPSItemType machine in MythicalBlockController.MythicalItemDefinitions.Keys)
                rows.Add(new GearStoreItem(Struts.ItemType.MythicalItem, (int)machine));
        GameData.GearStoreItemList = rows;
    }

    /// <summary>
    /// Buys the row that sells the item named (an item id, or the name of a biome relic, power-up
    /// or mythical machine); false when the store has no such row now.
    /// </summary>
    public static bool BuyItem(string item)
    {
        UpdateRows();
        GearStoreItem row = GameData.GearStoreItemList.Find(r => RowItem(r) == item);
        return row != null && Buy(row);
    }

    static string RowItem(GearStoreItem row)
    {
        switch (row.iType)
        {
            case Struts.ItemType.BiomeSpecific: return ((BiomeItem)row.itemIndex).ToString();
            case Struts.ItemType.StorePowerup: return ((Struts.StorePowerups)row.itemIndex).ToString();
            case Struts.ItemType.MythicalItem: return ((MythicalPPSItemType)row.itemIndex).ToString();
            default: return row.ppsItem != null ? row.ppsItem.itemId : null;
        }
    }

    /// <summary>
    /// The buy of a row: refused while the row is out of the store (a locked biome, the level cap,
    /// out of season) or when its cost cannot be spent; else the cost is spent, the item raised,
    /// the row updated and the idle damage follows the new picks per second.
    /// </summary>
    public static bool Buy(GearStoreItem row)
    {
        row.UpdateItem();
        if (row.skipped) return false;
        if (row.iType == Struts.ItemType.SeasonalTreasure)
        {
            if (!SeasonalGear.AttemptTreasurePurchase(row.ppsItem)) return false;
        }
        else
        {
            if (!GameData.AttemptToSpendCurrency(row.iCost, RowItem(row))) return false;
            switch (row.iType)
            {
                case Struts.ItemType.Equipment:
                    PPSItemManager.IncrementItem(row.ppsItem, 1, true);
                    break;
                case Struts.ItemType.BiomeSpecific:
                    GameData.biomeItems[row.itemIndex] += 1;
                    GameData.updatePPS();
                    break;
                case Struts.ItemType.MythicalItem:
                    MythicalBlockController.UpgradeMythicItem((MythicalPPSItemType)row.itemIndex);
                    break;
                case Struts.ItemType.StorePowerup:
                    UsePowerup((Struts.StorePowerups)row.itemIndex);
                    break;
            }
        }
        row.UpdateItem();
        IdleDamageController.RecalcIdleDamage();
        return true;
    }

    static void UsePowerup(Struts.StorePowerups powerup)
    {
        switch (powerup)
        {
            case Struts.StorePowerups.CooldownRefresh:
                AbilityController.RefreshAllCooldowns();
                break;
            case Struts.StorePowerups.InstantMob:
                MobControllerNew.Instance.SummonMobFromStore();
                break;
            case Struts.StorePowerups.LeafFall:
                MobControllerNew.SummonMob(MobType.Leaf, 1, true);
                break;
            case Struts.StorePowerups.GiftOfPicks:
                GameData.EarnPicks(GameData.CalculatePicksGainFromOfflineSeconds(GiftOfPicksSeconds));
                break;
        }
    }
}
