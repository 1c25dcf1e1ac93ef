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

    // Two-button popup (issue 7)
    static readonly UnityEngine.Color HighlightButtonColor = UnityEngine.Color.green;
    static readonly UnityEngine.Color PlainButtonColor = UnityEngine.Color.gray;

    public UnityEngine.GameObject twoButtonRoot;
    public TextMeshProUGUI leftButtonText;
    public TextMeshProUGUI rightButtonText;
    public Image leftButtonImage;
    public Image rightButtonImage;

    Action onLeft;
    Action onRight;

    /// <summary>
    /// Shows the popup with two buttons instead of the okay button: each closes it and runs its
    /// action. An empty button term keeps the button's own text; a highlighted button is drawn
    /// in the highlight colour, the other one plain.
    /// </summary>
    public static void CreatePopup_TwoButton(string titleTerm, string bodyTerm, bool isError, Action onLeftButton, Action onRightButton = null,
        string leftButtonTerm = "", string rightButtonTerm = "", bool highlightLeft = true, bool highlightRight = false)
    {
        CreatePopup(titleTerm, bodyTerm, isError);
        UISimplePopup popup = UIScreenManager.Instance.GetScreenComponent<UISimplePopup>();
        if (popup == null)
            return;
        popup.onLeft = onLeftButton;
        popup.onRight = onRightButton;
        if (popup.twoButtonRoot != null)
            popup.twoButtonRoot.SetActive(true);
        if (popup.OkayButtonImage != null)
            popup.OkayButtonImage.gameObject.SetActive(false);
        if (popup.leftButtonText != null && !string.IsNullOrEmpty(leftButtonTerm))
            popup.leftButtonText.text = ScriptLocalization.Get(leftButtonTerm);
        if (popup.rightButtonText != null && !string.IsNullOrEmpty(rightButtonTerm))
            popup.rightButtonText.text = ScriptLocalization.Get(rightButtonTerm);
        if (popup.leftButtonImage != null)
            popup.leftButtonImage.color = highlightLeft ? HighlightButtonColor : PlainButtonColor;
        if (popup.rightButtonImage != null)
            popup.rightButtonImage.color = highlightRight ? HighlightButtonColor : PlainButtonColor;
    }

    /// <summary>The left button of a two-button popup.</summary>
    public void OnLeftButton()
    {
        CloseWith(onLeft);
    }

    /// <summary>The right button of a two-button popup.</summary>
    public void OnRightButton()
    {
        CloseWith(onRight);
    }

    void CloseWith(Action action)
    {
        onLeft = null;
        onRight = null;
        RemoveSelf();
        if (action != null)
            action();
    }
}
