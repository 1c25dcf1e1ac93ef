/// <summary>The store's free runic button.</summary>
public class UIRunicStoreGift : UIRunicStoreButton
{
    /// <summary>The press: opens the offerwall, which credits free runic.</summary>
    public void OnButtonPress()
    {
        IronSourceObjectScript.ShowOfferwall();
    }
}
