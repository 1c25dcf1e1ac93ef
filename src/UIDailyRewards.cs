using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The daily reward screen; the social tab's daily button opens it. Once a day its claim button
/// gives the reward of the streak's day from the reward table (Resources/DailyRewards.json, taken
/// round again after its last day). The streak grows on consecutive days and starts over after a
/// missed one; maxRewardStreak keeps the longest.
/// </summary>
public class UIDailyRewards : UIScreenManager.UIScreen
{
    public const string PrefabScreenName = "UIDailyRewards";

    /// <summary>One day of the reward table: what it gives and how much (the chest's size, the bundle's block).</summary>
    public class DailyReward
    {
        public DailyRewardType type;
        public int amount = 1;
        public ChestSize chest;
        public BlockIndex block;
    }

    class RewardTable
    {
        public List<DailyReward> rewards = new List<DailyReward>();
    }

    public TMPro.TextMeshProUGUI streakText;
    public GameObject claimButton;

    /// <summary>Shows the daily reward screen.</summary>
    public static void ShowDailyReward()
    {
        UIScreenManager.Instance.Show(PrefabScreenName);
    }

    /// <summary>The day number (days since 1970-01-01, UTC) of the trusted clock.</summary>
    static int Today
    {
        get { return (int)(UnbiasedTime.Instance.UtcNow().Date - new DateTime(1970, 1, 1)).TotalDays; }
    }

    public static bool CanClaim()
    {
        return GameData.lastDailyDayRewarded != Today;
    }

    public override void Show()
    {
        base.Show();
        UpdateView();
    }

    void UpdateView()
    {
        if (streakText != null)
            streakText.text = GameData.daysRewardedStreak.ToString();
        if (claimButton != null)
            claimButton.SetActive(CanClaim());
    }

    /// <summary>The claim button: gives the day's reward; a second claim the same day is refused.</summary>
    public bool ClaimReward()
    {
        if (!CanClaim())
        {
            AudioManager.Play(ResourceManager.AudioLabel.GenericError);
            return false;
        }
        int today = Today;
        GameData.daysRewardedStreak = GameData.lastDailyDayRewarded == today - 1 ? GameData.daysRewardedStreak + 1 : 1;
        GameData.maxRewardStreak = Math.Max(GameData.maxRewardStreak, GameData.daysRewardedStreak);
        GameData.lastDailyDayRewarded = today;
        List<DailyReward> rewards = JsonConvert.DeserializeObject<RewardTable>(Resources.Load<TextAsset>("DailyRewards").text).rewards;
        DailyReward reward = rewards[(GameData.daysRewardedStreak - 1) % rewards.Count];
        switch (reward.type)
        {
            case DailyRewardType.Chest:
                ChestController.instance.StartChestOpen(reward.chest, false, false);
                break;
            case DailyRewardType.Runic:
                RunicDust.Award(reward.amount, RunicDust.RunicRewardOrigins.DailyReward);
                break;
            case DailyRewardType.MysteryBlock:
                // A block of the furthest biome reached, drawn at random.
                List<BlockIndex> blocks = new List<BlockIndex>(GameBalance.gameBalance.BiomeDef[BiomeController.TopBiomeUnlocked()].Keys);
                GameData.AddBlockToInventory(blocks[ResourceManager.rand.Next(blocks.Count)], reward.amount, false);
                break;
            case DailyRewardType.EggBundle:
                GameData.AddBlockToInventory(reward.block, reward.amount, false);
                break;
        }
        // The save keeps the last reward given: its type and amount.
        GameData.lastGemRewardArray = new[] { (int)reward.type, reward.amount };
        AudioManager.Play(ResourceManager.AudioLabel.ChestItemSpecial);
        UpdateView();
        return true;
    }
}
