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

    /// <summary>The press: buys the offer's product from the app store; a paid offer is kept as purchased.</summary>
    public void OnButtonPress()
    {
        IAPController.Purchase((IAP)System.Enum.Parse(typeof(IAP), offerData.iap_id), p => GameData.offersPurchased.Add(offerData.iap_id));
    }
}
