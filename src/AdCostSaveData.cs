using System;

/// <summary>
/// How many ads the player has watched towards an item whose cost is paid in ads. Saved in
/// EncryptPrefs.adCostItemsWatched.
/// </summary>
[Serializable]
public class AdCostSaveData
{
    /// <summary>The id of the ad-cost item.</summary>
    public string AdCostId;

    /// <summary>Ads watched towards it so far.</summary>
    public int AdsWatched;
}
