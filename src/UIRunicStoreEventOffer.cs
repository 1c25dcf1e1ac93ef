/// <summary>The store button of one seasonal special offer.</summary>
public class UIRunicStoreEventOffer : UIRunicStoreButton
{
    public SpecialOfferData offerData;

    /// <summary>Ties the button to its offer.</summary>
    public void SetupData(SpecialOfferData data)
    {
        offerData = data;
        name = "EventOffer_" + data.iap_id;
    }
}
