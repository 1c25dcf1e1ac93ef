using System;
using UnityEngine;

/// <summary>
/// The marker under a tabbed window's tab buttons: it moves to the selected tab's button. (Only
/// what UITabbedWindow calls; the tabbed menus issue owns the rest of this class.)
/// </summary>
public class UITabArrowIndicator : MonoBehaviour
{
    [Serializable]
    public class TabTargetData
    {
        public RectTransform moveTarget;
    }

    public TabTargetData[] tabTargetData = new TabTargetData[0];
    public RectTransform arrow;

    public int SelectedIndex { get; private set; }

    public void Init()
    {
        SelectTargetIndex(SelectedIndex);
    }

    /// <summary>Moves the marker to the tab's button; an index out of range leaves it.</summary>
    public void SelectTargetIndex(int index)
    {
        if (index < 0 || index >= tabTargetData.Length)
        {
            return;
        }
        SelectedIndex = index;
        if (arrow != null && tabTargetData[index].moveTarget != null)
        {
            arrow.position = new Vector3(tabTargetData[index].moveTarget.position.x, arrow.position.y, arrow.position.z);
        }
    }
}
