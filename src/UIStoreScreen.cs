/*
 * A store screen that, on each show, syncs its event-offer buttons with the active offers from the
 * special offer controller, then activates every child store button and header; hide deactivates
 * them again. Syncing keeps each existing offer button whose iap_id matches an active offer and
 * destroys the others. It then instantiates new buttons just below the specials header for offers
 * that have no button yet. Instance points at the screen last shown and is cleared when it is
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIStoreScreen : UIScreenManager.UIScreen
{
    public static UIStoreScreen Instance;
    public UIRunicStoreGift FreeRunicButton;
    public RectTransform FreeRunicButtonRectTransform;
    public UIRunicStoreEventOffer eventOfferPrefab;
    public RectTransform contentRootRect;
    public UIRunicStoreHeader specialsHeader;

    /// <summary>
    /// These are filled by Show from the whole child hierarchy, inactive objects included, and Hide
    /// reuses the same arrays so it deactivates exactly what Show activated.
    /// </summary>
    [System.NonSerialized] public UIRunicStoreButton[] childStoreButtons;
    [System.NonSerialized] public UIRunicStoreHeader[] childStoreHeaders;

    public override void Show()
    {
        base.Show();
        Instance = this;

        // Offers are synced before the child scan so the scan runs against the updated offer set.
        UpdateSeasonalOffers(M8.SingletonBehaviour<SpecialOfferController>.instance.GetActiveEventOffers());

        childStoreButtons = this.GetComponentsInChildren<UIRunicStoreButton>(true);
        if (childStoreButtons != null)
        {
            for (int i = 0; i < childStoreButtons.Length; ++i)
            {
                childStoreButtons[i].Activate();
            }
        }

        childStoreHeaders = this.GetComponentsInChildren<UIRunicStoreHeader>(true);
        if (childStoreHeaders != null)
        {
            for (int i = 0; i < childStoreHeaders.Length; ++i)
            {
                childStoreHeaders[i].Activate();
            }
        }

        AudioManager.Play(ResourceManager.AudioLabel.TabClick);
    }

    public override void Hide()
    {
        base.Hide();

        if (childStoreButtons != null)
        {
            for (int i = 0; i < childStoreButtons.Length; ++i)
            {
                childStoreButtons[i].Deactivate();
            }
        }

        if (childStoreHeaders != null)
        {
            for (int i = 0; i < childStoreHeaders.Length; ++i)
            {
                childStoreHeaders[i].Deactivate();
            }
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        Instance = null;
    }

    /// <summary>
    /// Lets other code resync the offers while the screen stays open, without re-running the
    /// activation in Show.
    /// </summary>
    public void UpdateOffers()
    {
        
        UpdateSeasonalOffers(M8.SingletonBehaviour<SpecialOfferController>.instance.GetActiveEventOffers());
    }
    /// <summary>
    /// Entries that already have a button are removed from the list passed in, so the caller's list
    /// is changed and only offers still needing a button remain.
    /// </summary>
    private void UpdateSeasonalOffers(List<SpecialOfferData> seasonalOffers)
    {
        UIRunicStoreEventOffer[] offerArray = GetComponentsInChildren<UIRunicStoreEventOffer>(true);
        var safeForDeathOffers = new List<UIRunicStoreEventOffer>();
        foreach(var offer in offerArray)
        {
            bool offerFound = false;
            foreach (SpecialOfferData seasonalOffer in seasonalOffers)
            {
                // Matching is by iap_id alone; no other field of the offer data is compared.
                if(offer.offerData.iap_id == seasonalOffer.iap_id)
                {
                    offerFound = true;
                }
            }
            if (offerFound)
            {
                //remove from SeasonalOffer List because no need to Instantiate prefab offer
                seasonalOffers.Remove(offer.offerData);
            }
            else
            {
                // Unmatched buttons are collected here and destroyed only after the loop has
                // finished walking offerArray.
                safeForDeathOffers.Add(offer);
            }
        }
        for(int i = 0; i < safeForDeathOffers.Count; i++)
        {
            GameObject.Destroy(safeForDeathOffers[i].gameObject);
        }

        var seasonalOfferButtonList = new List<UIRunicStoreEventOffer>();
        foreach (SpecialOfferData offerData in seasonalOffers)
        {
            var eventOfferButton = Instantiate(eventOfferPrefab, contentRootRect).GetComponent<UIRunicStoreEventOffer>();
            // Each new button goes directly after the header, so later offers land above earlier
            // ones: offers A then B give the order header, B, A.
            eventOfferButton.transform.SetSiblingIndex(specialsHeader.transform.GetSiblingIndex() + 1);
            eventOfferButton.SetupData(offerData);
            seasonalOfferButtonList.Add(eventOfferButton);
        }
        // Only the newly created buttons are passed to the header; the kept ones are not included.
        specialsHeader.UpdateWithEventButtons(seasonalOfferButtonList);
    }
}
