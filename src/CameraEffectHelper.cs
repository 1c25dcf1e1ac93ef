/*
 * Turns the camera's void glitch effect on for a given time and off afterwards through a stored
 * callback. Destroying the component runs any stored callback and switches the effect off.
 */
using System;
using UnityEngine;

public class CameraEffectHelper : MonoBehaviour
{
    public System.Action pendingAction;

    public void DoStaticEffect(float duration)
    {
        // An earlier wait is stopped, so only the latest duration turns the effect off.
        StopAllCoroutines();
        CameraEffect.Instance.SetVoidGlitchEffect(true);
        StartCoroutine(delayEndEffect(duration, () =>
        {
            CameraEffect.Instance.SetVoidGlitchEffect(false);
        }));
    }

    System.Collections.IEnumerator delayEndEffect(float seconds, System.Action callback)
    {
        // The callback stays stored after it runs, so OnDestroy calls it again, which only
        // switches the effect off once more.
        pendingAction = callback;
        yield return new WaitForSeconds(seconds);
        if (pendingAction != null)
        {
            pendingAction();
        }
    }

    void OnDestroy()
    {
        if (pendingAction != null)
        {
            pendingAction();
        }
        CameraEffect.Instance.SetVoidGlitchEffect(false);
    }
}
