/*
 * Ties the rain effects in ResourceManager to the graphics quality setting. They are switched on
 * when gfxQualitySetting is above zero and off at zero or below, rechecked on each QualityChange
 * event and once at start.
 */
using UnityEngine;

public class AlienPickaxeEffectScript : MonoBehaviour
{
    void Start()
    {
        GameData.QualityChange += CheckQualitySettings;
        // The event only fires on later changes, so the current setting is applied right away.
        CheckQualitySettings();
    }

    private void OnDestroy()
    {
        // Only element zero is tested; if it is on, every rain effect is switched off when this
        // object goes away.
        if (ResourceManager.rainEffects[0] != null && ResourceManager.rainEffects[0].enabled)
        {
            for (int i = 0; i < ResourceManager.rainEffects.Length; i++)
            {
                ResourceManager.rainEffects[i].enabled = false;
            }
        }

        GameData.QualityChange -= CheckQualitySettings;
    }

    void CheckQualitySettings()
    {
        if (GameData.gfxQualitySetting > 0 )
        {
            for (int i = 0; i < ResourceManager.rainEffects.Length; i++)
            {
                ResourceManager.rainEffects[i].enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < ResourceManager.rainEffects.Length; i++)
            {
                ResourceManager.rainEffects[i].enabled = false;
            }
        }
    }
}
