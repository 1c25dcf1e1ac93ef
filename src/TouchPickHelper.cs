/*
 * Forwards touch-pick and swing-pick hits from GameData into one UnityEvent, but only between
 * StartListening and StopListening.
 */
using UnityEngine;
using UnityEngine.Events;

public class TouchPickHelper : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent OnTouchSwingHit;

    public void StartListening()
    {
        // Calling this twice without StopListening adds the handler twice, so each hit fires the
        // event twice.
        GameData.TouchPickEvent += OnTouchSwingAction;
        GameData.SwingPickEvent += OnTouchSwingAction;
    }

    public void StopListening()
    {
        GameData.TouchPickEvent -= OnTouchSwingAction;
        GameData.SwingPickEvent -= OnTouchSwingAction;
    }

    private void OnDestroy()
    {
        // Removing a handler that was never added does nothing, so this is harmless if listening
        // never started.
        StopListening();
    }

    /// <summary>
    /// The hit details are dropped; listeners only learn that a hit happened.
    /// </summary>
    private void OnTouchSwingAction(double picks, string picksStr, bool critical, double blkDmg)
    {
        OnTouchSwingHit.Invoke();
    }
}
