/*
 * Drives a scene light in two ways: while ShouldUpdateLighting is set, each frame writes
 * PercentLightIntensity to the main light, and the public methods hand resets and fades to the
 * MasterLightScript singleton.
 */
using UnityEngine;

public class LightHelper : MonoBehaviour
{
    public float PercentLightIntensity;
    public bool ShouldUpdateLighting;
    /// <summary>
    /// OnPercent and OffPercent are the bright and dim ends of the ToValue fades.
    /// </summary>
    public float OnPercent;
    public float OffPercent;

    private void Update()
    {
        if (ShouldUpdateLighting)
        {
            ResourceManager.MainLight.intensity = PercentLightIntensity;
        }
    }

    public void SetLightIntensity(float intensity)
    {
        MasterLightScript.Instance.ResetLightIntensity();
    }

    public void FadeInLightIntensity()
    {
        // Fades from 0.3 up to 1, and FadeOut runs the same range backwards.
        MasterLightScript.Instance.FadeLightIntensity(0.3f, 1f, false);
    }

    public void FadeOutLightIntensity()
    {
        MasterLightScript.Instance.FadeLightIntensity(1f, 0.3f, false);
    }

    public void FadeInLightIntensityToValue()
    {
        MasterLightScript.Instance.FadeLightIntensity(OffPercent, OnPercent, false);
    }

    public void FadeOutLightIntensityToValue()
    {
        MasterLightScript.Instance.FadeLightIntensity(OnPercent, OffPercent, false);
    }
}
