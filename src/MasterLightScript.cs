/*
 * Manages a shadow-casting light and a non-shadow light; SetShadows publishes one of them as
 * ResourceManager.MainLight and enables only that one. Start caches each light's initial intensity
 * as its default. Fades are given as fractions of the active light's default and run as a
 * one-second coroutine. Low-end graphics devices are pinned to the shadow light. Starting a fade,
 * and each reset, stops coroutines already running on this component.
 */
using System.Collections;
using UnityEngine;

public class MasterLightScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake wins.
    /// </summary>
    public static MasterLightScript Instance;

    [SerializeField]
    private Light ShadowLightObject;
    [SerializeField]
    private Light NonShadowLightObject;
    private float defaultShadowIntensity;
    private float defaultNonShadowIntensity;

    void Awake()
    {
        MasterLightScript.Instance = this;
    }

    void Start()
    {
        // Fades and resets scale from these cached values, so they must be read before anything
        // changes the intensities.
        defaultShadowIntensity = this.ShadowLightObject.intensity;
        defaultNonShadowIntensity = this.NonShadowLightObject.intensity;

        if (PlatformController.IsLowEndGraphicsDevice())
        {
            NonShadowLightObject.enabled = false;
            ShadowLightObject.enabled = true;
        }
    }

    public void ResetLightIntensity()
    {
        // Unity's overloaded null check is false once this component is destroyed, so coroutines
        // are only stopped on a live instance; the lights are checked the same way.
        if (this != null)
        {
            StopAllCoroutines();
        }

        if (ShadowLightObject != null)
        {
            this.ShadowLightObject.intensity = defaultShadowIntensity;
        }

        if (NonShadowLightObject != null)
        {
            this.NonShadowLightObject.intensity = defaultNonShadowIntensity;
        }
    }

    public void FadeLightIntensity(float startPercent, float endPercent, bool shouldReset = false)
    {
        StopAllCoroutines();

        // Scaling uses the default of whichever light is MainLight; any other value, null
        // included, uses the non-shadow default. A default of 1.2 with start 1.0 and end 0.5 fades
        // from 1.2 to 0.6.
        Light lightCurrentlyActive = ResourceManager.MainLight;
        float defaultIntensity;

        if (lightCurrentlyActive == ShadowLightObject)
        {
            defaultIntensity = this.defaultShadowIntensity;
        }
        else
        {
            defaultIntensity = this.defaultNonShadowIntensity;
        }
        float startIntensity = defaultIntensity * startPercent;
        float endIntensity = defaultIntensity * endPercent;
        StartCoroutine(fadeLightIntensity(startIntensity, endIntensity));

        // Runs one second later, restores both lights to their defaults, and stops the fade if it
        // is still going.
        if (shouldReset)
        {
            StartCoroutine(resetLight(defaultIntensity));
        }
    }

    public void SetShadows(bool isOn)
    {
        // Low-end devices keep the shadow light whatever isOn says, matching Start.
        if (PlatformController.IsLowEndGraphicsDevice())
        {
            ResourceManager.MainLight = ShadowLightObject;
            NonShadowLightObject.enabled = false;
            ShadowLightObject.enabled = true;
            return;
        }

        if (isOn)
        {
            ResourceManager.MainLight = ShadowLightObject;
        }
        else
        {
            ResourceManager.MainLight = NonShadowLightObject;
        }
        
        NonShadowLightObject.enabled = !isOn;
        ShadowLightObject.enabled = isOn;
    }

    private IEnumerator resetLight(float defaultIntensity)
    {
        yield return new WaitForSeconds(1f);
        ResetLightIntensity();
    }

    private IEnumerator fadeLightIntensity(float startIntensity, float endIntensity)
    {
        float fadeTime = 1f;

        // t grows by frame time divided by fadeTime, so the fade lasts about one second at any
        // frame rate. MainLight is re-read each frame, so switching lights mid-fade moves the fade
        // onto the new light.
        for (float t = 0f; t < 1f; t += Time.deltaTime / fadeTime)
        {
            Light lightCurrentlyActive = ResourceManager.MainLight;
            lightCurrentlyActive.intensity = Mathf.Lerp(startIntensity, endIntensity, t);
            yield return new WaitForEndOfFrame();
        }
    }
}
