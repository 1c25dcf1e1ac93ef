/*
 * Swaps a pip's sprite on enable to show whether the runic machine can be used now. The available
 * sprite needs network reachability, a ready ad for that placement and an available machine;
 * otherwise the unavailable sprite is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunicMachineAvailablePip : MonoBehaviour
{
    public Image runicImagePip;

    public Sprite availSprite;
    public Sprite unavailSprite;

    private void OnEnable()
    {
        CheckForEnable();
    }

    public void CheckForEnable()
    {
        if (null == runicImagePip) return;

        // When the machine is not enabled, the sprite is left as it was.
        if (!UIRunicMachineTab.CheckForRunicMachineEnabled()) return;

        bool noNetwork = Application.internetReachability == NetworkReachability.NotReachable;
        bool hasAd = AdsController.IsAdReady(AdsController.AdPlacements.RunicMachine);
        bool machineAvailable = UIRunicMachineTab.IsMachineAvailable();

        if (!noNetwork && hasAd && machineAvailable)
        {
            runicImagePip.sprite = availSprite;
        }
        else
        {
            runicImagePip.sprite = unavailSprite;
        }

    }
}
