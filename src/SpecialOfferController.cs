using System.Collections.Generic;

/// <summary>The special offers of the current events; the store shows those whose window is open.</summary>
public class SpecialOfferController : M8.SingletonBehaviour<SpecialOfferController>
{
    /// <summary>Every event offer known, active or not.</summary>
    public List<SpecialOfferData> eventOffers = new List<SpecialOfferData>();

    /// <summary>A new list of the offers active now (UnbiasedTime); the caller may change it.</summary>
    public List<SpecialOfferData> GetActiveEventOffers()
    {
        var active = new List<SpecialOfferData>();
        foreach (SpecialOfferData offer in eventOffers)
        {
            if (offer.IsActive(UnbiasedTime.Instance.UtcNow()))
            {
                active.Add(offer);
            }
        }
        return active;
    }
}
