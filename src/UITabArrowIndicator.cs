using System;
using UnityEngine;

/// <summary>
/// The arrow under a tabbed window's tab buttons: it points at the selected tab (moves to that
/// tab's moveTarget). Written here only as far as UITabbedWindow calls it.
/// </summary>
public class UITabArrowIndicator : MonoBehaviour
{
    [Serializable]
    public class TabTargetData
    {
        public Transform moveTarget;
    }

    public Transform arrow;
    public TabTargetData[] tabTargetData = new TabTargetData[0];

    int m_selectedIndex;

    /// <summary>Points the arrow at the tab selected last (the first one at the start).</summary>
    public void Init()
    {
        SelectTargetIndex(m_selectedIndex);
    }

    /// <summary>Points the arrow at the tab of that index; an index out of range leaves it where it is.</summary>
    public void SelectTargetIndex(int index)
    {
        if (index < 0 || index >= tabTargetData.Length || tabTargetData[index] == null || tabTargetData[index].moveTarget == null)
            return;

        m_selectedIndex = index;
        if (arrow != null)
            arrow.position = new Vector3(tabTargetData[index].moveTarget.position.x, arrow.position.y, arrow.position.z);
    }
}
