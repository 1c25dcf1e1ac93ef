/// <summary>The ender pearl currency, saved with a hash of its count like RunicDust.</summary>
public static class EnderPearls
{
    static int count;

    public static void Award(int amount)
    {
        count += amount;
    }

    /// <summary>Takes the amount when there is enough; otherwise changes nothing.</summary>
    public static bool Spend(int amount, string source)
    {
        if (amount > count)
            return false;
        count -= amount;
        return true;
    }

    public static void GetCountAndHash(out int currentCount, out string hash)
    {
        currentCount = count;
        hash = SecurityController.SHAEncrypt(typeof(EnderPearls).Name + count);
    }

    // save
    /// <summary>
    /// Takes back a saved count when its hash (from GetCountAndHash) matches it; an edited count
    /// is refused and the count becomes 0. False when refused.
    /// </summary>
    public static bool RestoreCount(int savedCount, string savedHash)
    {
        bool valid = savedHash == SecurityController.SHAEncrypt(typeof(EnderPearls).Name + savedCount);
        count = valid ? savedCount : 0;
        return valid;
    }
}
