/*
 * A tabbed window that shows one child tab at a time, switching by index or by swipe and keeping
 * an arrow indicator on the selected tab. Tabs with a UISubcanvas component are toggled through
 * it, and others are activated or deactivated directly. Only the first Show resets the window to
 * tab 0; later shows leave the tab states as they were.
 */
using UnityEngine;

public class UITabbedWindow : UIScreenManager.UIScreen {

    public UITabArrowIndicator arrowController;

    public GameObject[] tabChildren;    
    /// <summary>
    /// Set after the first Show so that reopening the window does not jump back to tab 0.
    /// </summary>
    private bool m_firstShow;


    public int m_lastIndex;
    public override void Show() {
        base.Show();
        arrowController.Init();
        if (!m_firstShow) {
            for (int i = 0; i < tabChildren.Length; i++) {
                ToggleWindowActive(i, i == 0);
            }
            m_firstShow = true;
        }
    }

    public void ShowTabIndex(int p_index) {
        // An out-of-range index toggles no tab, but it is still sent to the arrow controller and
        // stored as m_lastIndex.
        if (p_index >= 0 && p_index < tabChildren.Length) {
            for (int i = 0; i < tabChildren.Length; i++) {
                ToggleWindowActive(i, i == p_index);
            }
        }
        arrowController.SelectTargetIndex(p_index);
        m_lastIndex = p_index;

        AudioManager.Play(ResourceManager.AudioLabel.TabSmallClick);
    }

    public void ShowLastIndex() {
        // In landscape the switch is passed through CoroutineUtility.SimpleWaitFrame instead of
        // running at once.
        if (GUIextensions.IsLandscape) {
            StartCoroutine(CoroutineUtility.SimpleWaitFrame(() => {
                ShowTabIndex(m_lastIndex);
            }));
        } else {
            ShowTabIndex(m_lastIndex);
        }        
    }

    public override void HandleTouchSwipe(int p_direction = 0) {
        base.HandleTouchSwipe(p_direction);
        int newTargetIndex = m_lastIndex + p_direction;
        // The upper bound is Length, not Length - 1: with 3 tabs at index 2, a swipe of +1 gives
        // 3, and only the bounds check on tabTargetData below can reject it.
        newTargetIndex = Mathf.Clamp(newTargetIndex, 0, tabChildren.Length);
        if (newTargetIndex != m_lastIndex) {
            // A swipe only lands on a tab whose move target is active in the hierarchy, so hidden
            // tabs are skipped rather than shown.
            if (newTargetIndex < arrowController.tabTargetData.Length && arrowController.tabTargetData[newTargetIndex].moveTarget.gameObject.activeInHierarchy) {
                ShowTabIndex(newTargetIndex);
            }
        }        
    }    

    private void ToggleWindowActive(int p_index, bool p_active) {
        if (p_index >= 0 && p_index < tabChildren.Length) {
            GameObject goTarget = tabChildren[p_index];
            var subcanvasComp = goTarget.GetComponent<UISubcanvas>();
            if (null != subcanvasComp) {
                subcanvasComp.SetActiveState(p_active);
            } else {
                goTarget.SetActive(p_active);
            }
        }
    }
}
