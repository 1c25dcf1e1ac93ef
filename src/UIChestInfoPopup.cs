using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chest details popup of a premium chest, showing the chest's icon.
/// </summary>
public class UIChestInfoPopup : UIScreenManager.UIScreen
{
    public Image chestIcon;

    /// <summary>The premium chest the popup shows.</summary>
    public ChestSize chestSize { get; private set; }

    public void SetIAPChestSize(ChestSize size)
    {
        chestSize = size;
        if (chestIcon != null)
            chestIcon.sprite = ChestController.instance.GetDisplayDataForSize(size).sprite;
    }
}
