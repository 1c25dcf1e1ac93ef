using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A boss's picks-per-second item: levelled with the boss's soul blocks, each level adding the
/// balance's picks per second for it (GameData.bossItemLevels holds the levels).
/// </summary>
public class BossPPSItemData
{
    static readonly string bossItemTexPath = "Textures/Items/BossItems/";

    /// <summary>One entry per boss item.</summary>
    public static Dictionary<Struts.BossPPSItem, BossPPSItemData> BossPPSItemDataDict = CreateAll();

    public Struts.BossPPSItem item;
    /// <summary>The boss's soul block the item is levelled with (Runic when the boss drops none).</summary>
    public BlockIndex costBlock;
    bool hasSoulBlock;
    Sprite iconImage;

    static Dictionary<Struts.BossPPSItem, BossPPSItemData> CreateAll()
    {
        var all = new Dictionary<Struts.BossPPSItem, BossPPSItemData>();
        foreach (Struts.BossPPSItem item in Enum.GetValues(typeof(Struts.BossPPSItem)))
        {
            var data = new BossPPSItemData { item = item, costBlock = BlockIndex.Runic };
            BlockIndex soul;
            if (Enum.TryParse(item.ToString().Replace("Item", "Soul"), true, out soul))
            {
                data.costBlock = soul;
                data.hasSoulBlock = true;
            }
            all[item] = data;
        }
        return all;
    }

    /// <summary>The level the player owns.</summary>
    public int currLevel
    {
        get { return GameData.bossItemLevels[(int)item]; }
    }

    /// <summary>
    /// The souls the next level costs: the balance's base cost, raised for every level owned by the
    /// level increase plus the scaling share of the base cost.
    /// </summary>
    public int GetBlockCost()
    {
        GameBalance balance = GameBalance.gameBalance;
        return Mathf.RoundToInt(balance.BossItemBaseCost + currLevel * (balance.BossItemLevelIncreaseBase + balance.BossItemBaseCost * balance.BossItemLevelInceraseScaling));
    }

    /// <summary>True once the player has the boss's souls or a level of the item.</summary>
    public bool ShowInStore()
    {
        return hasSoulBlock && (currLevel > 0 || (int)GameData.activeBlockInventory[(int)costBlock] > 0);
    }

    /// <summary>What the item produces at that level: the balance's rate for every level.</summary>
    public double GetPPSForLevel(int level)
    {
        double perLevel;
        return GameBalance.gameBalance.BossItemPPSPerLevel.TryGetValue(item, out perLevel) ? perLevel * level : 0d;
    }

    public Sprite IconImage
    {
        get
        {
            if (iconImage == null)
            {
                iconImage = Resources.Load<Sprite>(bossItemTexPath + item);
            }
            return iconImage;
        }
    }
}
