/*
 * Dims a canvas group to half alpha while a given biome is locked and shows it fully once the
 * biome is unlocked, checking on start, on enable and on each biome change.
 */
using UnityEngine;

public class BiomeUnlockGateHelper : MonoBehaviour
{
    public Biomes biomeToUnlockAt;
    public CanvasGroup CanvasGroupToEnable;
    public bool ShouldAlwaysBeenUnlockedAfterPrestige;

    private void Start()
    {
        BiomeController.BiomeChange += CheckBiomeUnlockStatus;
        CheckBiomeUnlockStatus();
    }

    private void OnEnable()
    {
        CheckBiomeUnlockStatus();
    }

    private void OnDestroy()
    {
        BiomeController.BiomeChange -= CheckBiomeUnlockStatus;
    }

    public void CheckBiomeUnlockStatus()
    {
        if (GameData.biomesUnlocked[(int)biomeToUnlockAt])
        {
            CanvasGroupToEnable.alpha = 1;
        }
        else
        {
            CanvasGroupToEnable.alpha = 0.5f;
        }

        // This check runs last, so after any prestige it overrides a locked result and forces full
        // alpha.
        if (ShouldAlwaysBeenUnlockedAfterPrestige && PrestigeController.Level > 0)
        {
            CanvasGroupToEnable.alpha = 1;
        }
    }    
}
