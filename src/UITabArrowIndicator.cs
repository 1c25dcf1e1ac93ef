using System;
using UnityEngine;

/// <summary>
/// The arrow under a window's tab buttons: it moves to the selected tab's button
/// (tabTargetData[i].moveTarget).
/// </summary>
public class UITabArrowIndicator : MonoBehaviour
{
    [Serializable]
    public class TabTargetData
    {
        public RectTransform moveTarget;
    }

    public RectTransform arrow;
    public TabTargetData[] tabTargetData = new TabTargetData[0];

    /// <summary>The tab the arrow points at.</summary>
    public int SelectedIndex { get; private set; }

    /// <summary>Puts the arrow back on the tab it points at (the window has just been shown).</summary>
    public void Init()
    {
        SelectTargetIndex(SelectedIndex);
    }

    /// <summary>Moves the arrow to the tab; an index with no target leaves it where it is.</summary>
    public void SelectTargetIndex(int index)
    {
        if (index < 0 || index >= tabTargetData.Length || tabTargetData[index] == null || tabTargetData[index].moveTarget == null)
            return;
        SelectedIndex = index;
        if (arrow != null)
            arrow.position = new Vector3(tabTargetData[index].moveTarget.position.x, arrow.position.y, arrow.position.z);
    }

    // Menus
    /// <summary>Shows the tab's button (its move target), hidden until the tab is unlocked.</summary>
    public void EnableButton(int index)
    {
        if (index < 0 || index >= tabTargetData.Length || tabTargetData[index] == null || tabTargetData[index].moveTarget == null)
            return;
        tabTargetData[index].moveTarget.gameObject.SetActive(true);
    }
}
