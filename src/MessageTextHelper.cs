/*
 * Shows a text modal with the localized string for the given I2 Localization key.
 */
using UnityEngine;

public class MessageTextHelper : MonoBehaviour 
{
    public void ShowMessage(string key)
    {
        UITextInfoModal.CreateModal(I2.Loc.ScriptLocalization.Get(key), true);
    }
}
