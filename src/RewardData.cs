/*
 * Describes one serializable reward: rewardType chooses which of the award fields is meaningful,
 * and amount counts units. GetTerm and GetIcon produce its localization key and sprite for
 * display, Collect grants it to the player, and SendToMailbox queues this instance in the local
 * inbox. GetTerm, GetIcon and Collect each promote a pickaxe chest to supermagical_premium once
 * every droppable pickaxe is unlocked, so the label, icon and reward agree. GenerateHashString
 * flattens a reward list into one string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class RewardData
{
    public enum RewardType
    {
        runic,
        chest,
        pickaxe,
        block,
        other,
        abilityList,
        ability,
    }

    public RewardData.RewardType rewardType;
    public ChestSize chestSizeToAward;
    public BlockIndex blockToAward;
    public Pickaxe pickaxeToAward;
    public Item itemToAward;
    public List<AbilityType> abilityList;
    public AbilityType ability;
    public double amount;

    public RewardData()
    {
    }

    /// <summary>
    /// Fields are copied by assignment, so abilityList and itemToAward stay the same objects as in
    /// the source.
    /// </summary>
    public RewardData(RewardData rewardDataToClone)
    {
        this.rewardType = rewardDataToClone.rewardType;
        this.chestSizeToAward = rewardDataToClone.chestSizeToAward;
        this.blockToAward = rewardDataToClone.blockToAward;
        this.pickaxeToAward = rewardDataToClone.pickaxeToAward;
        this.itemToAward = rewardDataToClone.itemToAward;
        this.amount = rewardDataToClone.amount;
        this.abilityList = rewardDataToClone.abilityList;
        this.ability = rewardDataToClone.ability;
    }

    public RewardData(string p_rewardType)
    {
        // Enum.Parse is case-sensitive here and throws ArgumentException for an unknown name;
        // every other field keeps its default.
        this.rewardType = (RewardData.RewardType)Enum.Parse(typeof(RewardData.RewardType), p_rewardType);
    }

    public void SetRewardToPickaxeChest()
    {
        this.rewardType = RewardData.RewardType.chest;
        this.chestSizeToAward = ChestSize.pickaxechest;
        this.amount = 1;
    }

    public void SetRewardToSmallMythicalChest()
    {
        this.rewardType = RewardData.RewardType.chest;
        this.chestSizeToAward = ChestSize.supermagical;
        this.amount = 1;
    }

    /// <summary>
    /// amount is left as it was; Collect treats anything below 1 as one chest.
    /// </summary>
    public void SetRewardToChest(ChestSize chestSize)
    {
        this.rewardType = RewardData.RewardType.chest;
        this.chestSizeToAward = chestSize;
    }

    /// <summary>
    /// amount is left as it was, and Collect adds its truncated value, so it must be set for the
    /// ability to be granted.
    /// </summary>
    public void SetRewardToAbility(AbilityType abilityType)
    {
        this.rewardType = RewardData.RewardType.ability;
        this.ability = abilityType;
    }

    public string GetTerm()
    {
        switch (this.rewardType)
        {
            case RewardData.RewardType.pickaxe:

                return Localizer.GetTermKey(pickaxeToAward);

            case RewardData.RewardType.chest:

                // Same key shape the Localizer builds for ChestSize, made from the upper-cased
                // enum name.
                string localizedName = chestSizeToAward.ToString().ToUpper();

                //award a greater chest type if we have unlocked all pickaxe types
                if (chestSizeToAward == ChestSize.pickaxechest && PickaxeController.AllDroppablePickaxesUnlocked())
                {
                    localizedName = ChestSize.supermagical_premium.ToString().ToUpper();

                }

                return "CHEST_OPEN/CHEST_" + localizedName;

            case RewardData.RewardType.runic:

                return "BLOCKS/RUNIC";

            case RewardData.RewardType.block:

                return "BLOCKS/" + this.blockToAward.ToString().ToUpper();

            case RewardData.RewardType.ability:

                return Localizer.GetTermKey(this.ability);

            case RewardData.RewardType.other:

                // A null item gives an empty term; otherwise the key comes from the ItemManager
                // entry looked up by the item's name.
                if(itemToAward != null)
                {
                    Item item = ItemManager.GetItem(itemToAward.itemName);

                    return item.NameKey;
                }
                return "";

            // abilityList rewards have no term.
            default:
                return string.Empty;
        }
    }

    public UnityEngine.Sprite GetIcon()
    {
        switch (this.rewardType)
        {
            case RewardData.RewardType.pickaxe:

                return PickaxeController.GetPickaxeSprite(pickaxeToAward, false, false);

            case RewardData.RewardType.chest:

                ChestDisplayData chestData = ChestController.instance.GetDisplayDataForSize(chestSizeToAward);

                //award a greater chest type if we have unlocked all pickaxe types
                if (chestSizeToAward == ChestSize.pickaxechest && PickaxeController.AllDroppablePickaxesUnlocked())
                {
                    chestData = ChestController.instance.GetDisplayDataForSize(ChestSize.supermagical_premium);
                }

                return chestData.sprite;

            case RewardData.RewardType.runic:

                return BlockLevelManager.BlockDataDict[BlockIndex.Runic].Icon;

            case RewardData.RewardType.block:

                return BlockLevelManager.BlockDataDict[this.blockToAward].Icon;

            case RewardData.RewardType.ability:

                return AbilityController.AbilityCollection[ability].AbilityIcon;

            case RewardData.RewardType.other:

                // Unlike GetTerm, this case reads itemToAward without a null check.
                return ItemManager.GetItem(itemToAward.itemName).UIIcon.Load() as UnityEngine.Sprite;

            default:
                // abilityList rewards have no icon.
                return null;

        }
    }

    public void SendToMailbox()
    {
        // The instance itself is added, not a copy, so later changes to it show in the inbox.
        GameData.localInboxRewards.Add(this);
    }

    public void Collect()
    {
        switch(rewardType)
        {
            case RewardData.RewardType.chest:

                //award a greater chest type if we have unlocked all pickaxe types
                if (chestSizeToAward == ChestSize.pickaxechest && PickaxeController.AllDroppablePickaxesUnlocked())
                {
                    // Collect also overwrites the field, so later GetTerm and GetIcon calls on
                    // this instance report the premium chest directly.
                    chestSizeToAward = ChestSize.supermagical_premium;
                }

                // Truncates and floors at 1: amount 0 queues one chest, 2.7 queues two.
                this.amount = Math.Max(1, (int)this.amount);

                for (int i = 0; i < this.amount; i++)
                {
                    // Chests are only queued here; opening happens wherever chestPendingOpenQueue
                    // is drained.
                    GameData.chestPendingOpenQueue.Enqueue(chestSizeToAward);
                }

                break;

            case RewardData.RewardType.ability:

                // The truncated amount is added, so 0 or a fraction below 1 adds nothing.
                AbilityController.AbilityCollection[ability].Quantity += (int)this.amount;

                break;

            case RewardData.RewardType.pickaxe:

                PickaxeController.UnlockPickaxe(pickaxeToAward, true);
                GameData.PickaxeSpinInAnimation(pickaxeToAward);

                break;

            case RewardData.RewardType.runic:

                ResourceManager.imagePulse.ShowIndicatorSprite(BlockLevelManager.BlockDataDict[BlockIndex.Runic].Icon, 0);
                // Amount is truncated to int before being awarded.
                RunicDust.Award((int)this.amount, RunicDust.RunicRewardOrigins.EventBadge);

                AudioManager.Play(ResourceManager.AudioLabel.RunicSFX);

                break;

            case RewardData.RewardType.block:

                GameData.AddBlockToInventory(blockToAward, (int)this.amount);
                ResourceManager.imagePulse.ShowIndicatorSprite(BlockLevelManager.BlockDataDict[this.blockToAward].Icon);

                AudioManager.Play(ResourceManager.AudioLabel.RunicSFX);

                break;

            case RewardData.RewardType.other:

                Item itemData = ItemManager.GetItem(itemToAward.itemName);
                
                // Amount is truncated to int, and "RewardData" is passed along as the source.
                ItemManager.ProcessItem(itemData, (int)amount, "RewardData");
                
                // abilityList rewards fall through without granting anything.
                break;
        }
    }

    public static string GenerateHashString(List<RewardData> list)
    {
        // Null or empty lists give an empty string.
        string hashString = "";

        if (list != null && list.Count > 0)
        {
            foreach (var data in list)
            {
                // Fields are joined without separators in list order, so the same rewards in
                // another order give a different string. The amount is formatted with the current
                // culture.
                hashString += data.rewardType.ToString();
                hashString += data.chestSizeToAward.ToString();
                hashString += data.blockToAward.ToString();
                hashString += data.pickaxeToAward.ToString();
                hashString += data.ability.ToString();
                hashString += data.amount.ToString();

                if (data.itemToAward != null)
                {
                    hashString += data.itemToAward.itemName;
                }
                if (data.abilityList != null && data.abilityList.Count > 0)
                {
                    hashString += string.Join(",", data.abilityList.Select(i => i.ToString()).ToArray());
                }
            }
        }

        return hashString;
    }
}
