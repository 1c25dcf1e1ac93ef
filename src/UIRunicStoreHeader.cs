using System.Collections.Generic;
using UnityEngine;

/// <summary>A section header of the runic store; the specials header also lists the offer buttons made under it.</summary>
public class UIRunicStoreHeader : MonoBehaviour
{
    /// <summary>The offer buttons the store screen last created under this header.</summary>
    public List<UIRunicStoreEventOffer> eventButtons = new List<UIRunicStoreEventOffer>();

    /// <summary>True between the store's Show and Hide.</summary>
    public bool IsActive { get; private set; }

    public void Activate()
    {
        IsActive = true;
    }

    public void Deactivate()
    {
        IsActive = false;
    }

    public void UpdateWithEventButtons(List<UIRunicStoreEventOffer> buttons)
    {
        eventButtons = buttons;
    }
}
