/*
 * Holds static seasonal item data: per-season item lists, a list of items that do not stack, a
 * chest blacklist, a list of available items that starts empty, and a strength table. It also
 * caches sprites loaded from Resources by enum name and runs the treasure purchase. GetItemImg
 * loads a sprite on the first request and caches it. GetItemImageAsync returns null once an icon
 * is cached; otherwise it starts a load whose result it does not put in the cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SeasonalGear
{
    public static List<SeasonalItem> SeasonHarvest_Items = new List<SeasonalItem>()
    {
        SeasonalItem.CookedTurkey,
        SeasonalItem.Turkey,
        SeasonalItem.Pumpkin,
        SeasonalItem.CranBerrySauce
    };
    public static List<SeasonalItem> SeasonWinter_Items = new List<SeasonalItem>()
    {
        SeasonalItem.Snowflake,
        SeasonalItem.Ornament,
        SeasonalItem.Reindeer
    };
    public static List<SeasonalItem> SeasonEaster_Items = new List<SeasonalItem>()
    {
        SeasonalItem.RabbitsFoot
    };
    public static List<SeasonalItem> SeasonalItem_unstackables = new List<SeasonalItem>()
    {
        SeasonalItem.CookedTurkey,
    };

    public static List<SeasonalItem> SeasonalItem_ChestBlacklist = new List<SeasonalItem>()
    {
        SeasonalItem.Snowflake,
        SeasonalItem.RabbitsFoot
    };

    public static List<SeasonalItem> SeasonalItem_availableList = new List<SeasonalItem>()
    {

    };

    /// <summary>
    /// The item enum's name is appended, so Turkey loads "Textures/Items/Seasonal/Turkey".
    /// </summary>
    private static readonly string seasonImgPath = "Textures/Items/Seasonal/";

    private static readonly Dictionary<SeasonalItem, int> seasonalItemStrengths = new Dictionary<SeasonalItem, int>()
    {
        { SeasonalItem.CookedTurkey, 10 },
        { SeasonalItem.Turkey, 5 },
        { SeasonalItem.Pumpkin, 4 },
        { SeasonalItem.Snowflake, 3 },
        { SeasonalItem.Ornament, 5 },
        { SeasonalItem.Reindeer, 6 },
        { SeasonalItem.RabbitsFoot, 10 },
        { SeasonalItem.CranBerrySauce, 5 },
    };

    /// <summary>
    /// Uses the indexer, so an item missing from the table throws KeyNotFoundException instead of
    /// returning 0.
    /// </summary>
    public static int GetSeasonalItemStrength(SeasonalItem item)
    {
        return seasonalItemStrengths[item];
    }

    /// <summary>
    /// Nothing happens unless the spend succeeds. If the item awards runic dust, 50 dust is added
    /// and shown as an image pulse at quality setting 0, or otherwise as a particle flow destroyed
    /// after 10 seconds. The item count then rises by 1 and PPS is recalculated. A failed spend
    /// only plays the insufficient-funds sound.
    /// </summary>
    public static bool AttemptTreasurePurchase(PPSItem ppsItem)
    {
        if (GameData.AttemptToSpendCurrency(ppsItem.GetItemCost(), ppsItem.itemId))
        {
            if (ppsItem.doesAwardRunic)
            {
                RunicDust.Award(50, RunicDust.RunicRewardOrigins.BossRushEvent);
                AudioManager.Play(ResourceManager.AudioLabel.IAPBuy);
                if (GameData.gfxQualitySetting == 0)
                {
                    ResourceManager.imagePulse.showIndicator(Resources.Load<Texture2D>("Textures/GUI/RunicPile"));
                }
                else
                {
                    GameObject runicPurchasedObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/RunicPurchased") as GameObject);
                    RunicPurchasedParticleSystem runicPurchased = runicPurchasedObj.GetComponent<RunicPurchasedParticleSystem>();
                    runicPurchased.StartRunicFlow(50);
                    UnityEngine.Object.Destroy(runicPurchasedObj, 10.0f);
                }
            }
            PPSItemManager.IncrementItem(ppsItem, 1);
            AudioManager.Play(ResourceManager.AudioLabel.ChestItemSpecial);
            GameData.updatePPS();
            return true;
        }
        else
        {
            AudioManager.Play(ResourceManager.AudioLabel.InsufficientFunds, 0);
            return false;
        }
    }

    private static Dictionary<SeasonalItem, Sprite> itemImgCache = new Dictionary<SeasonalItem, Sprite>();

    public static bool IsIconCached(SeasonalItem item)
    {
        return itemImgCache.ContainsKey(item);
    }

    public static Sprite GetItemImg(SeasonalItem item)
    {
        if (!IsIconCached(item))
        {
            // Resources.Load returns null for a missing asset, and that null is cached too, so
            // later calls return null without trying again.
            itemImgCache[item] = Resources.Load<Sprite>(seasonImgPath + item);
        }
        return itemImgCache[item];
    }

    public static ResourceRequest GetItemImageAsync(SeasonalItem item)
    {
        if (IsIconCached(item))
        {
            // Null means the sprite is already cached and GetItemImg returns it without loading.
            return null;
        }

        return Resources.LoadAsync<Sprite>(seasonImgPath + item);
    }

    private static void DataValidation()
    {
        SeasonalItem[] items = (SeasonalItem[])Enum.GetValues(typeof(SeasonalItem));
        foreach (SeasonalItem item in items)
        {
            seasonalItemStrengths.ContainsKey(item);
        }
    }
}
