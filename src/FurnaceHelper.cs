/*
 * Completes the furnace controller's current operation, passing 1 to CompleteCurrentOperation.
 */
using UnityEngine;

public class FurnaceHelper : MonoBehaviour 
{
    public void RefreshCurrentCraft()
    {
        FurnaceController.Instance.CompleteCurrentOperation(1);
    }
}
