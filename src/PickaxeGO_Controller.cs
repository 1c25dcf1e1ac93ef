using UnityEngine;

/// <summary>
/// Puts a pickaxe in the player's hand from a scene object (a helper, the prestige tab).
/// </summary>
public static class PickaxeGO_Controller
{
    /// <summary>
    /// Makes the pickaxe the active one. With unlockIfLocked a locked pickaxe is unlocked for free
    /// first (without it a locked one stays out of hand); with showSpin it spins into the hand;
    /// with save the game is saved after the switch.
    /// </summary>
    public static void setActivePickaxe(Pickaxe pickaxe, bool unlockIfLocked, bool showSpin, bool save)
    {
        if (!PickaxeController.IsUnlocked(pickaxe))
        {
            if (!unlockIfLocked)
                return;
            PickaxeController.UnlockPickaxe(pickaxe, true);
        }
        if (!PickaxeController.SwitchPickaxe(pickaxe))
            return;
        if (showSpin)
            GameData.PickaxeSpinInAnimation(pickaxe);
        if (save)
            SaveRequest();
    }

    static void SaveRequest()
    {
        if (GameLogic.Instance != null)
            GameLogic.Instance.SendMessage("Save", SendMessageOptions.DontRequireReceiver);
    }
}
