/*
 * Relays PickaxePowerController's power state changes into Inspector UnityEvents, and lets an
 * event end the power.
 */
using UnityEngine;
using UnityEngine.Events;

public class PickaxePowerHelper : MonoBehaviour
{
    public UnityEngine.Events.UnityEvent OnPickaxePowerActive;
    public UnityEngine.Events.UnityEvent OnPickaxePowerEnd;
    public bool disableCleanUpOnDestroy = false;

    private void Start()
    {
        // Subscribed in Start, so state changes before Start are not seen.
        PickaxePowerController.PickaxePowerEvent += checkPickaxePowerEvent;
    }

    private void OnDestroy()
    {
        PickaxePowerController.PickaxePowerEvent -= checkPickaxePowerEvent;
        // Unless disableCleanUpOnDestroy is set, destruction raises OnPickaxePowerEnd. That lets
        // listeners undo active-power effects even when no End state arrived.
        if(!disableCleanUpOnDestroy) checkPickaxePowerEvent(PickaxePowerController.PowerState.End);
    }

    public void EndPickaxePower()
    {
        // Ends the power by resetting it through the controller. Any End notification then arrives
        // through the subscribed handler.
        PickaxePowerController.ResetProgressionAndPower();
    }

    private void checkPickaxePowerEvent(PickaxePowerController.PowerState pState)
    {
        // Only Active and End are handled; any other state is ignored.
        switch (pState)
        {
            case PickaxePowerController.PowerState.Active:
                OnPickaxePowerActive.Invoke();
                break;
            case PickaxePowerController.PowerState.End:
                OnPickaxePowerEnd.Invoke();
                break;
        }
    }
}
