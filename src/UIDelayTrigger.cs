/*
 * Runs an inspector-set event trigger after a delay in seconds or after waiting a frame. The event
 * data passed to listeners carries this game object as its selected object.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class UIDelayTrigger : MonoBehaviour
{
    public float delay;
    public EventTrigger.TriggerEvent trigger;

    public void StartTimerTrigger()
    {
        StartCoroutine(CoroutineUtility.SimpleTimer(delay, DoTrigger));
    }

    public void StartFrameTrigger()
    {
        StartCoroutine(CoroutineUtility.SimpleWaitFrame(DoTrigger));
    }

    private void DoTrigger()
    {
        BaseEventData oData = new BaseEventData(EventSystem.current);
        oData.selectedObject = gameObject;
        this.trigger.Invoke(oData);
    }
}
