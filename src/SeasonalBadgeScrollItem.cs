/*
 * Scroller cell that draws one badge stack. SetData stores the stack record, and UpdateView looks
 * up the badge goal data for its event, picks the icon for its level and shows a quantity suffix.
 * Clicking opens the badge info popup for the same record.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using TMPro;

public class SeasonalBadgeScrollItem : EnhancedScrollerCellView
{
    public Image icon;
    public Image iconHider;
    public TextMeshProUGUI quantityText;

    public UISeasonalBadgeStackWidget saveData;

    public void SetData(UISeasonalBadgeStackWidget p_saveData)
    {
        saveData = p_saveData;
        UpdateView();
    }

    public void UpdateView()
    {
        var goalData = SeasonalBadgeController.GetData(saveData.specialEvent, saveData.isShortVersionOfEvent);

        // Levels are 1-based, so level 1 reads index 0, while a level of 0 gives -1 and enables
        // the hider over the icon.
        int levelIndex = Mathf.Min(saveData.level - 1, goalData.badgeLevelData.Length);
        var data = goalData.GetLevelData(levelIndex);

        icon.sprite = data.badgeIcon;
        iconHider.enabled = levelIndex < 0;

        // A quantity of 3 shows "x3"; a quantity of 1 or less shows nothing.
        if (saveData.quantity > 1)
        {
            quantityText.text = "x" + saveData.quantity.ToString();
        }
        else
        {
            quantityText.text = "";
        }
    }

    public void OnClick()
    {
        UIScreenManager.Instance.Show("SeasonalBadgeInfoPopup");
        UIScreenManager.Instance.GetScreenComponent<UISeasonalBadgeInfoPopup>().SetBadgeData(saveData);
    }
}
