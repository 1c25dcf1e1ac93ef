/*
 * Shows the popup by name, hands the confirm action to the component found, and on either button
 * clears that action and removes the screen; only confirm then runs it.
 */
using System;

/// <summary>
/// Asks the player to invite friends for the invite pickaxe; confirming runs the given action.
/// </summary>
public class UIFriendInvitePickaxePopup : UIScreenManager.UIScreen
{
    public const string PrefabScreenName = "UIFriendInvitePickaxePopup";

    private Action onConfirm;

    public static void ShowPrompt(Action p_onConfirm)
    {
        UIScreenManager.Instance.Show(PrefabScreenName);
        // The newest shown screens are searched first, so this finds the popup just shown.
        UIFriendInvitePickaxePopup popup = UIScreenManager.Instance.GetScreenComponent<UIFriendInvitePickaxePopup>();
        if (popup != null)
        {
            popup.onConfirm = p_onConfirm;
        }
    }

    public void ConfirmAction()
    {
        // The action is taken and cleared before the screen is removed, so it runs at most once.
        Action confirmed = onConfirm;
        onConfirm = null;
        RemoveSelf();
        if (confirmed != null)
        {
            confirmed();
        }
    }

    public void CancelAction()
    {
        onConfirm = null;
        RemoveSelf();
    }
}
