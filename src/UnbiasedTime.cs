using System;

/// <summary>
/// The time the game trusts. On a device it is corrected for a clock the player has moved; here
/// the machine's clock is the trusted one.
/// </summary>
public class UnbiasedTime
{
    static UnbiasedTime instance;

    public static UnbiasedTime Instance
    {
        get
        {
            if (instance == null)
                instance = new UnbiasedTime();
            return instance;
        }
    }

    public DateTime UtcNow()
    {
        return DateTime.UtcNow;
    }
}
