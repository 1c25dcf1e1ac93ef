using UnityEngine;

/// <summary>
/// The HUD's buttons. (Only what the call-to-action line calls; the tabbed menus issue owns the
/// rest of this class.)
/// </summary>
public class UIHUDController : MonoBehaviour
{
    public const string SettingsScreenName = "SettingsScreen";

    public static UIHUDController Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>Opens the settings window, or closes it back to the root when it is open.</summary>
    public void ToggleSettings()
    {
        if (UIScreenManager.Instance.GetActiveScreenName() == SettingsScreenName)
        {
            UIScreenManager.Instance.BackToRoot();
        }
        else
        {
            UIScreenManager.Instance.Show(SettingsScreenName);
        }
    }
}
