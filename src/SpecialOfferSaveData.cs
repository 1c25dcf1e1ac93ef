using System;

/// <summary>
/// A timed special offer the player has been shown: the offer's IAP product and the seconds it has
/// left. Saved in EncryptPrefs.currentSpecialOffers.
/// </summary>
[Serializable]
public class SpecialOfferSaveData
{
    /// <summary>The IAP product id of the offer.</summary>
    public string SpecialOfferIAP;

    /// <summary>Seconds left before the offer ends.</summary>
    public int TimeRemaining;
}
