using System;

/// <summary>
/// One special offer: the app-store product it sells (iap_id) and the window, in UTC Unix
/// seconds, in which it is offered.
/// </summary>
[Serializable]
public class SpecialOfferData
{
    public string iap_id;
    public long startTimeUnix;
    public long endTimeUnix;

    /// <summary>True while the time given lies in the offer's window.</summary>
    public bool IsActive(DateTime utcNow)
    {
        long now = new DateTimeOffset(utcNow).ToUnixTimeSeconds();
        return now >= startTimeUnix && now < endTimeUnix;
    }
}
