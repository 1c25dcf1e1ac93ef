using TMPro;
using UnityEngine;

/// <summary>
/// A screen that shows one line of information. A blocking one stays until the player closes
/// it; otherwise it closes itself after a few seconds.
/// </summary>
public class UITextInfoModal : UIScreenManager.UIScreen
{
    public const string PrefabScreenName = "UITextInfoModal";
    const float SecondsShown = 2.5f;

    public TextMeshProUGUI infoText;

    public static void CreateModal(string message, bool isBlocking)
    {
        UIScreenManager.Instance.Show(PrefabScreenName);
        UITextInfoModal modal = UIScreenManager.Instance.GetScreenComponent<UITextInfoModal>();
        if (modal == null)
            return;
        if (modal.infoText != null)
            modal.infoText.text = message;
        modal.StopAllCoroutines();
        if (!isBlocking)
            modal.StartCoroutine(CoroutineUtility.SimpleTimer(SecondsShown, modal.Close));
    }

    /// <summary>The close button.</summary>
    public void Close()
    {
        RemoveSelf();
    }
}
