/// <summary>The store's free runic button.</summary>
public class UIRunicStoreGift : UIRunicStoreButton
{
}
