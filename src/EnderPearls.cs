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
}
