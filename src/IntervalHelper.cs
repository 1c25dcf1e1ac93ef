/*
 * Invokes TriggerEvent once, Interval seconds after each TriggerAfterInterval call.
 */
using UnityEngine;
using UnityEngine.Events;

public class IntervalHelper : MonoBehaviour 
{
    public float Interval = 1;
    public UnityEvent TriggerEvent;

    public void TriggerAfterInterval()
    {
        // Interval is read when the call is made, so changing it later does not alter a wait
        // already running, and overlapping calls each fire on their own.
        StartCoroutine(triggerEventAfterInterval(Interval));
    }

    private System.Collections.IEnumerator triggerEventAfterInterval(float interval)
    {
        yield return new WaitForSeconds(interval);
        TriggerEvent.Invoke();
    }
}
