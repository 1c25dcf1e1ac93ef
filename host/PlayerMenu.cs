// The player menu (issue 31): the PlayerEquipMenu window with its tabs, and the settings window.
using UnityEngine;

public static partial class Program
{
    /// <summary>
    /// The player menu, as the scene holds it: a screen of the manager (found by its name), a tabbed
    /// window whose arrow points at the chosen tab's button, holding the tabs; the first is the ability
    /// tab (an empty ability slot opens the menu on it), the artifact tab is the third (its arrow button 2).
    /// The settings window, shown by the HUD's settings button, is a tabbed window too.
    /// </summary>
    static void BuildPlayerMenu()
    {
        GameObject menu = Child(UIScreenManager.Instance.gameObject, "PlayerEquipMenu");
        Component[] tabs =
        {
            Object.FindObjectOfType<UIAbilityTab>(true), Object.FindObjectOfType<UIQuestTab>(true),
            Object.FindObjectOfType<UIBlockInventoryTab>(true), Object.FindObjectOfType<UIStatisticsTab>(true),
            Object.FindObjectOfType<UISocialTab>(true)
        };
        TabbedWindow(menu, tabs);
        TabbedWindow(Child(UIScreenManager.Instance.gameObject, UIHUDController.SettingsScreenName), new Component[0]);
    }

    /// <summary>A tabbed window of the tabs, with its arrow and a tab button for each.</summary>
    static void TabbedWindow(GameObject window, Component[] tabs)
    {
        UITabbedWindow tabbed = window.AddComponent<UITabbedWindow>();
        tabbed.arrowController = Child(window, "TabArrow").AddComponent<UITabArrowIndicator>();
        tabbed.arrowController.arrow = Child(tabbed.arrowController.gameObject, "Arrow").GetComponent<RectTransform>();
        tabbed.arrowController.tabTargetData = new UITabArrowIndicator.TabTargetData[tabs.Length];
        tabbed.tabChildren = new GameObject[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i].transform.SetParent(window.transform);
            tabbed.tabChildren[i] = tabs[i].gameObject;
            RectTransform button = Child(tabbed.arrowController.gameObject, tabs[i].name + "Button").GetComponent<RectTransform>();
            button.position = new Vector3(i * 100f, 0f, 0f);
            tabbed.arrowController.tabTargetData[i] = new UITabArrowIndicator.TabTargetData { moveTarget = button };
        }
    }
}
