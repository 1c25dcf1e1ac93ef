using System;
using I2.Loc;
using TMPro;
using UnityEngine;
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

    // Two-button and parameter popups

    public Image IconImage;
    public TextMeshProUGUI okButtonText;
    public TextMeshProUGUI cancelButtonText;

    Action onCancel;

    /// <summary>
    /// A popup with a confirm and a cancel button: onOk runs on confirm, onCancel on cancel. Empty
    /// button terms keep the prefab's labels, others label the buttons; the body's {[paramKey]} is replaced by paramValue;
    /// the icon, when given, is shown. The two flags set whether the cancel and the icon rows show.
    /// </summary>
    public static void CreatePopup_TwoButton(string titleTerm, string bodyTerm, bool isError, Action onOk, Action onCancel = null, string okTerm = "", string cancelTerm = "", bool showCancel = true, bool showIconRow = false, string paramKey = "", string paramValue = "", Sprite icon = null)
    {
        CreatePopupWithParam(titleTerm, bodyTerm, paramKey, paramValue, isError);
        UISimplePopup popup = UIScreenManager.Instance.GetScreenComponent<UISimplePopup>();
        if (popup == null)
            return;
        popup.onClose = onOk;
        popup.onCancel = onCancel;
        if (popup.okButtonText != null && !string.IsNullOrEmpty(okTerm))
            popup.okButtonText.text = ScriptLocalization.Get(okTerm);
        if (popup.cancelButtonText != null && !string.IsNullOrEmpty(cancelTerm))
            popup.cancelButtonText.text = ScriptLocalization.Get(cancelTerm);
        if (popup.IconImage != null)
        {
            popup.IconImage.sprite = icon;
            popup.IconImage.gameObject.SetActive(icon != null || showIconRow);
        }
    }

    /// <summary>A popup whose body has {[paramKey]} replaced by paramValue.</summary>
    public static void CreatePopupWithParam(string titleTerm, string bodyTerm, string paramKey, string paramValue, bool isError = false)
    {
        CreatePopup(titleTerm, bodyTerm, isError);
        UISimplePopup popup = UIScreenManager.Instance.GetScreenComponent<UISimplePopup>();
        if (popup == null)
            return;
        popup.onCancel = null;
        if (popup.bodyText != null && !string.IsNullOrEmpty(paramKey))
            popup.bodyText.text = popup.bodyText.text.Replace("{[" + paramKey + "]}", paramValue ?? "");
    }

    /// <summary>The cancel button: closes the popup, then runs onCancel.</summary>
    public void OnCancel()
    {
        Action cancelled = onCancel;
        onCancel = null;
        onClose = null;
        RemoveSelf();
        if (cancelled != null)
            cancelled();
    }
}
