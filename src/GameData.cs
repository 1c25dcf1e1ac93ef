using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The player's state: picks, the block inventory and the settings, with the events that tell
/// the rest of the game when they change. EncryptPrefs saves and restores it.
/// </summary>
public static class GameData
{
    static readonly int BlockCount = Enum.GetValues(typeof(BlockIndex)).Length;

    /// <summary>Raised with the block and the quantity whenever blocks are added to the inventory.</summary>
    public static event Action<BlockIndex, int> BlockAddedEvent;
    /// <summary>Raised whenever blocks are taken from the inventory.</summary>
    public static event Action OnBlockSpentEvent;
    /// <summary>Raised when the graphics quality setting changes.</summary>
    public static event Action QualityChange;

    /// <summary>Blocks the player has to spend, by BlockIndex.</summary>
    public static ObscuredInt[] activeBlockInventory = new ObscuredInt[BlockCount];
    /// <summary>Blocks the player has ever gained, by BlockIndex.</summary>
    public static long[] totalBlockInventory = new long[BlockCount];

    public static double currentPicks;

    static int gfxQuality = 2;

    /// <summary>0 low, 1 medium, 2 high; setting it raises QualityChange.</summary>
    public static int gfxQualitySetting
    {
        get { return gfxQuality; }
        set
        {
            gfxQuality = value;
            if (QualityChange != null)
                QualityChange();
        }
    }

    /// <summary>
    /// Adds quantity × multiplier of the block to what the player has and has ever had.
    /// isFromBlockBreak tells a mined block from one that was awarded; showPopup asks for the
    /// inventory pop-up.
    /// </summary>
    public static void AddBlockToInventory(BlockIndex block, int quantity, bool isFromBlockBreak = true, int multiplier = 1, bool showPopup = true)
    {
        int amount = quantity * multiplier;
        activeBlockInventory[(int)block] += amount;
        totalBlockInventory[(int)block] += amount;
        RecordsController.IncrementRecord(Record.LifetimeBlocks, amount);
        if (BlockAddedEvent != null)
            BlockAddedEvent(block, amount);
    }

    public static void RemoveBlockFromInventory(BlockIndex block, int quantity)
    {
        activeBlockInventory[(int)block] -= quantity;
        if (OnBlockSpentEvent != null)
            OnBlockSpentEvent();
    }

    /// <summary>
    /// Pays the cost in its currency (blocks, runic, ender pearls or artifact dust) when the
    /// player has enough; otherwise nothing changes and false is returned.
    /// </summary>
    public static bool AttemptToSpendCurrency(ItemCost cost, string source)
    {
        return cost.AttemptPurchase();
    }

    public static void EarnPicks(double picks)
    {
        currentPicks += picks;
        RecordsController.IncrementRecord(Record.LifetimePicks, picks);
    }

    public static void SpendPicks(double picks)
    {
        currentPicks -= picks;
    }

    // ---- Accounts, services and the subscriber's state (the services issue) ----

    const string CustomIDKey = "CustomID";

    /// <summary>
    /// The custom ID this device logs in to the game's server with; empty until the device has
    /// one. It is kept in PlayerPrefs (saved with them), so the next start logs into the same account.
    /// </summary>
    public static string CustomID
    {
        get { return UnityEngine.PlayerPrefs.GetString(CustomIDKey, ""); }
        set { UnityEngine.PlayerPrefs.SetString(CustomIDKey, value ?? ""); }
    }

    /// <summary>The account the game is logged into on the server; empty before the first login.</summary>
    public static string playfabID = "";
    /// <summary>The player's own ID, given to the ad network.</summary>
    public static string userID = "";
    /// <summary>True while the account is synced with a social login.</summary>
    public static bool accountSyncedFB;
    /// <summary>True while an e-mail login is linked to the account.</summary>
    public static bool accountLinkedEmail;

    /// <summary>True once the player answered the achievements sign-in prompt.</summary>
    public static bool AchievementPopUpReply;
    /// <summary>Whether the player allows the platform's achievements; a "no" to the prompt turns it off.</summary>
    public static bool UserAchievementAuth = true;

    /// <summary>The day of the year of the last runic machine watch, and the watches on that day.</summary>
    public static int runicMachineLastDay;
    public static int runicMachineWatchCount;

    /// <summary>True when the game's server no longer accepts this app version.</summary>
    public static bool updateRequired;
}
