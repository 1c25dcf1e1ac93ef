using System;
using I2.Loc;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// A popup with a title, a message and an okay button. An error popup also plays the error
/// sound.
/// </summary>
public class UISimplePopup : UIScreenManager.UIScreen
{
    public const string PrefabScreenName = "UISimplePopup";

    public TextMeshProUGUI titleText;
    public TextMeshProUGUI bodyText;
    public Image OkayButtonImage;

    Action onClose;

    /// <summary>Shows the popup with the localized title and body; onClose runs when it is closed.</summary>
    public static void CreatePopup(string titleTerm, string bodyTerm, bool isError = true, Action onClose = null)
    {
        UIScreenManager.Instance.Show(PrefabScreenName);
        UISimplePopup popup = UIScreenManager.Instance.GetScreenComponent<UISimplePopup>();
        if (popup == null)
            return;
        if (popup.titleText != null)
            popup.titleText.text = ScriptLocalization.Get(titleTerm);
        if (popup.bodyText != null)
            popup.bodyText.text = ScriptLocalization.Get(bodyTerm);
        popup.onClose = onClose;
        if (isError)
            AudioManager.Play(ResourceManager.AudioLabel.GenericError);
    }

    /// <summary>The okay button.</summary>
    public void OnOkay()
    {
        Action closed = onClose;
        onClose = null;
        RemoveSelf();
        if (closed != null)
            closed();
    }
}
