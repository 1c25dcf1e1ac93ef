/*
 * Fires a configurable UnityEvent when a chosen key is pressed, unless UI is in focus.
 */
using FentetixNew;
using UnityEngine;

public class InputHelper : MonoBehaviour
{
    public KeyCode KeyCodeToActivate;
    public UnityEngine.Events.UnityEvent OnKeyDownEvent;

    private void Update()
    {
        // Presses are ignored while FentetixNew.UIUtility.IsUIElementActive() returns true.
        if(Input.GetKeyDown(KeyCodeToActivate) && !FentetixNew.UIUtility.IsUIElementActive())
        {
            OnKeyDownEvent.Invoke();
        }
    }
}
