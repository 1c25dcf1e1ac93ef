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
}
