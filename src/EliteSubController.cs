using System;

/// <summary>
/// The Elite subscriber's runic drip: from the start of the subscription, the balance's
/// SubscriptionRunicDrip runic every DripInterval (the first with the subscription itself) fill a
/// queue of at most its SubscriptionRunicCap, which the player collects. Only a subscriber gets
/// any; times are server time.
/// </summary>
public static class EliteSubController
{
    static readonly TimeSpan DripInterval = TimeSpan.FromDays(1);

    /// <summary>When the queue was last collected.</summary>
    public static DateTime LastCollectDate = DateTime.MinValue;

    static DateTime Now
    {
        get
        {
            // A subscriber's clock never reads before the subscription's start.
            DateTime now = PFServerTime.CurrentEstimatedServerDateTime;
            return now < SubscriptionIAPController.SubStartDate ? SubscriptionIAPController.SubStartDate : now;
        }
    }

    public static int GetRunicInQueue()
    {
        if (!SubscriptionIAPController.IsSubscribed)
            return 0;
        int drips = DripsUpTo(Now) - DripsUpTo(LastCollectDate);
        return Math.Min(Math.Max(drips, 0) * GameBalance.gameBalance.SubscriptionRunicDrip, GameBalance.gameBalance.SubscriptionRunicCap);
    }

    /// <summary>Gives the queued runic to a subscriber and empties the queue.</summary>
    public static void CollectRunicInQueue()
    {
        int runic = GetRunicInQueue();
        if (runic <= 0)
            return;
        LastCollectDate = Now;
        RunicDust.Award(runic, RunicDust.RunicRewardOrigins.EliteSubscription);
    }

    /// <summary>The time left of the subscription; zero when there is none.</summary>
    public static TimeSpan GetEliteExpirationTimeSpan()
    {
        return SubscriptionIAPController.IsSubscribed ? SubscriptionIAPController.SubEndDate - PFServerTime.CurrentEstimatedServerDateTime : TimeSpan.Zero;
    }

    /// <summary>The next drip in local time; DateTime.MinValue when no drip is to come.</summary>
    public static DateTime GetNextDripTime()
    {
        if (!SubscriptionIAPController.IsSubscribed)
            return DateTime.MinValue;
        DateTime next = SubscriptionIAPController.SubStartDate + TimeSpan.FromTicks(DripInterval.Ticks * DripsUpTo(Now));
        if (next >= SubscriptionIAPController.SubEndDate)
            return DateTime.MinValue;
        TimeSpan serverAhead = PFServerTime.CurrentEstimatedServerDateTime - DateTime.UtcNow;
        return (next - serverAhead).ToLocalTime();
    }

    /// <summary>The drips of the current subscription due by that time (server time).</summary>
    static int DripsUpTo(DateTime time)
    {
        DateTime start = SubscriptionIAPController.SubStartDate;
        if (time > SubscriptionIAPController.SubEndDate)
            time = SubscriptionIAPController.SubEndDate;
        if (time < start)
            return 0;
        return (int)((time - start).Ticks / DripInterval.Ticks) + 1;
    }
}
