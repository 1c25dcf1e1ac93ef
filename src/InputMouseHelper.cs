/*
 * Polls input once per frame and turns a mouse button press, plus an optional keyboard key's down
 * and up transitions, into Inspector-wired UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;

public class InputMouseHelper : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent OnMouseButtonDown;
    public UnityEngine.Events.UnityEvent OnCustomKeyDown;
    public UnityEngine.Events.UnityEvent OnCustomKeyUp;
    public int MouseDownButton;
    public bool shouldUseKeyCode;
    public KeyCode keyCodeToCheck;

    private void Update()
    {
        // Both key checks are skipped unless shouldUseKeyCode is set, so keyCodeToCheck has no
        // effect otherwise.
        if (shouldUseKeyCode && Input.GetKeyDown(keyCodeToCheck))
        {
            OnCustomKeyDown.Invoke();
        }
        if (shouldUseKeyCode && Input.GetKeyUp(keyCodeToCheck))
        {
            OnCustomKeyUp.Invoke();
        }
        // MouseDownButton uses Unity's button indices: 0 primary, 1 secondary, 2 middle.
        if (Input.GetMouseButtonDown(MouseDownButton))
        {
            OnMouseButtonDown.Invoke();
        }
    }
}
