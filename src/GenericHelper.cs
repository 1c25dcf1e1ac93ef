/*
 * Exposes Unity lifecycle messages and a manual or delayed generic trigger as UnityEvents wired in
 * the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class GenericHelper : MonoBehaviour 
{
    public UnityEvent OnStartCallback;
    public UnityEvent OnEnabledCallback;
    public UnityEvent OnGenericEventCallback;
    public UnityEvent OnDisableCallback;
    public UnityEvent OnDestroyCallback;
    private bool HasStarted;

    private void Start()
    {
        OnStartCallback.Invoke();
    }

    /// <summary>
    /// OnEnable runs before Start on the first activation, so OnEnabledCallback fires ahead of
    /// OnStartCallback, and it fires again on each later re-enable.
    /// </summary>
    private void OnEnable()
    {
        OnEnabledCallback.Invoke();
    }
    
    public void OnGenericEvent()
    {
        OnGenericEventCallback.Invoke();
    }

    private void OnDisable()
    {
        OnDisableCallback.Invoke();
    }

    private void OnDestroy()
    {
        OnDestroyCallback.Invoke();
    }

    /// <summary>
    /// The delay runs as a coroutine on this object, so deactivating or destroying the GameObject
    /// before the wait ends drops the pending event.
    /// </summary>
    public void OnDelayGenericEvent(float secondsToWait)
    {
        StartCoroutine(onDelayGenericEvent(secondsToWait));
    }

    private System.Collections.IEnumerator onDelayGenericEvent(float secondsToWait)
    {
        yield return new WaitForSeconds(secondsToWait);
        OnGenericEventCallback.Invoke();
    } 
}
