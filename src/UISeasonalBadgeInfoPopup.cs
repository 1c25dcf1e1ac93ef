/*
 * SetBadgeData keeps the stacked badge and fills the icon, the localized event name and the level
 * text from it, skipping any field left unassigned; CloseAction removes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TMPro;

/// <summary>Shows one badge: its event, its level's icon and how many the player holds.</summary>
public class UISeasonalBadgeInfoPopup : UIScreenManager.UIScreen
{
    public Image icon;
    public Localize eventName;
    public TextMeshProUGUI levelText;

    public UISeasonalBadgeStackWidget badge;

    public void SetBadgeData(UISeasonalBadgeStackWidget p_badge)
    {
        badge = p_badge;
        // Badge levels start at 1 while the level data is indexed from 0, so level 1 reads entry
        // 0.
        SeasonalBadgeController.BadgeLevelData data = SeasonalBadgeController.GetData(badge.specialEvent, badge.isShortVersionOfEvent).GetLevelData(badge.level - 1);
        if (icon != null)
        {
            icon.sprite = data.badgeIcon;
        }
        if (eventName != null)
        {
            eventName.SetTerm("EVENTS/" + badge.specialEvent.ToString());
        }
        if (levelText != null)
        {
            levelText.text = badge.level.ToString();
        }
    }

    public void CloseAction()
    {
        RemoveSelf();
    }
}
