using UnityEngine;
using UnityEngine.UI;

/// <summary>The screen that shows a chest just found, with the chest's icon.</summary>
public class UIChestDiscoverAnimation : UIScreenManager.UIScreen
{
    public const string PrefabScreenName = "ChestDiscoverAnimation";

    public Image chestIcon;

    /// <summary>The chest size shown.</summary>
    public ChestSize chestSize { get; private set; }

    public void SetChestIcon(ChestSize size)
    {
        chestSize = size;
        if (chestIcon != null)
            chestIcon.sprite = ChestController.instance.GetDisplayDataForSize(size).sprite;
    }
}
