using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The special offers of the current events, from the server's title data "offers" (a list of
/// SpecialOfferData, read with the events); the store shows those whose window is open.
/// </summary>
public class SpecialOfferController : M8.SingletonBehaviour<SpecialOfferController>
{
    public const string OffersTitleDataKey = "offers";

    /// <summary>Every event offer known, active or not.</summary>
    public List<SpecialOfferData> eventOffers = new List<SpecialOfferData>();

    /// <summary>Takes the server's offer list; unreadable data keeps the list it had.</summary>
    public void LoadOffers(string json)
    {
        try
        {
            eventOffers = JsonConvert.DeserializeObject<List<SpecialOfferData>>(json) ?? new List<SpecialOfferData>();
        }
        catch (JsonException e)
        {
            Debug.LogWarning("Offer data unreadable: " + e.Message);
        }
    }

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
