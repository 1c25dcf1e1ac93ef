using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD: which of its menu buttons are disabled (a tutorial locks menus until it reaches them).
/// A scene object; Instance is the live one.
/// </summary>
public class UIHUDController : MonoBehaviour
{
    public enum MenuButtonDisabledState
    {
        Player
    }

    public static UIHUDController Instance;

    readonly HashSet<MenuButtonDisabledState> m_disabled = new HashSet<MenuButtonDisabledState>();

    void Awake()
    {
        Instance = this;
    }

    public bool IsMenuDisabled(MenuButtonDisabledState menu)
    {
        return m_disabled.Contains(menu);
    }

    /// <summary>Disables or enables the menu's button.</summary>
    public void SetMenuDisabled(MenuButtonDisabledState menu, bool disabled)
    {
        if (disabled)
            m_disabled.Add(menu);
        else
            m_disabled.Remove(menu);
    }

    public const string SettingsScreenName = "SettingsScreen";

    /// <summary>Opens the settings window, or closes it back to the root when it is open.</summary>
    public void ToggleSettings()
    {
        if (UIScreenManager.Instance.GetActiveScreenName() == SettingsScreenName)
            UIScreenManager.Instance.BackToRoot();
        else
            UIScreenManager.Instance.Show(SettingsScreenName);
    }
}
