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

    /// <summary>An offer read again is the same offer: offers are told apart by their product.</summary>
    public override bool Equals(object obj)
    {
        SpecialOfferData other = obj as SpecialOfferData;
        return other != null && other.iap_id == iap_id;
    }

    public override int GetHashCode()
    {
        return iap_id == null ? 0 : iap_id.GetHashCode();
    }
}
