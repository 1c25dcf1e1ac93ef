/*
 * Invokes ResponseCallback with event data whose selectedObject is this GameObject, either once at
 * Start or on every enable depending on triggerOnStart.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class OnEnableEventTrigger : MonoBehaviour
{
    public EventTrigger.TriggerEvent ResponseCallback;

    public bool triggerOnStart;

    void Start()
    {
        if (triggerOnStart)
        {
            TriggerEvent();
        }
    }

    void OnEnable()
    {
        if (!triggerOnStart)
        {
            TriggerEvent();
        }
    }

    public void TriggerEvent()
    {
        BaseEventData baseEvent = new BaseEventData(EventSystem.current);
        baseEvent.selectedObject = this.gameObject;
        ResponseCallback.Invoke(baseEvent);
    }
}
