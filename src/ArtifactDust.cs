using System;

/// <summary>The artifact dust currency (from trashed artifacts), saved with a hash of its count.</summary>
public static class ArtifactDust
{
    public static event Action CurrencyUpdated;

    static int count;

    public static string UIstring
    {
        get { return count.ToString("N0"); }
    }

    public static void Award(int amount)
    {
        count += amount;
        if (CurrencyUpdated != null)
            CurrencyUpdated();
    }

    /// <summary>Takes the amount when there is enough; otherwise changes nothing.</summary>
    public static bool Spend(int amount)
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
        hash = SecurityController.SHAEncrypt(typeof(ArtifactDust).Name + count);
    }

    // save
    /// <summary>
    /// Takes back a saved count when its hash (from GetCountAndHash) matches it; an edited count
    /// is refused and the count becomes 0. False when refused.
    /// </summary>
    public static bool RestoreCount(int savedCount, string savedHash)
    {
        bool valid = savedHash == SecurityController.SHAEncrypt(typeof(ArtifactDust).Name + savedCount);
        count = valid ? savedCount : 0;
        if (CurrencyUpdated != null)
            CurrencyUpdated();
        return valid;
    }
}
