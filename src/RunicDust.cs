using System;

/// <summary>
/// The premium currency. Its count is saved with a hash of it (GetCountAndHash), so that an edited
/// count is found out on load.
/// </summary>
public static class RunicDust
{
    /// <summary>Where awarded runic came from.</summary>
    public enum RunicRewardOrigins
    {
        BossRushEvent,
        EventBadge,
        Offerwall,
        SocialCTAs,
        RunicMachine,
        EliteSubscription,
        Chest,
        DailyReward
    }

    public static event Action CurrencyUpdated;

    static int count;

    public static string UIstring
    {
        get { return count.ToString("N0"); }
    }

    public static int GetCount()
    {
        return count;
    }

    public static void Award(int amount, RunicRewardOrigins origin)
    {
        count += amount;
        if (CurrencyUpdated != null)
            CurrencyUpdated();
    }

    /// <summary>Takes the amount when there is enough; otherwise changes nothing.</summary>
    public static bool Spend(int amount, string source)
    {
        if (amount > count)
            return false;
        count -= amount;
        if (CurrencyUpdated != null)
            CurrencyUpdated();
        return true;
    }

    public static void GetCountAndHash(out int currentCount, out string hash)
    {
        currentCount = count;
        hash = SecurityController.SHAEncrypt(typeof(RunicDust).Name + count);
    }

    // save
    /// <summary>
    /// Takes back a saved count when its hash (from GetCountAndHash) matches it; an edited count
    /// is refused and the count becomes 0. False when refused.
    /// </summary>
    public static bool RestoreCount(int savedCount, string savedHash)
    {
        bool valid = savedHash == SecurityController.SHAEncrypt(typeof(RunicDust).Name + savedCount);
        count = valid ? savedCount : 0;
        if (CurrencyUpdated != null)
            CurrencyUpdated();
        return valid;
    }
}
