/*
 * Turns a set of camera filter components on and off from static flags and runs grayscale fades.
 * The flags are static so they outlive any single camera: each CameraEffect applies them when
 * enabled, on its Set calls, and when RefreshCameraEffects fires. Instance points at the most
 * recently enabled one. An earlier instance is remembered and restored when the newer one is
 * destroyed, and that destruction raises RefreshCameraEffects so the remaining cameras reapply the
 * flags. BlackAndWhite and FadeGrayScale drive GrayScaleScript over time through coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraEffect : MonoBehaviour
{

	public static CameraEffect Instance;
    public UnityStandardAssets.ImageEffects.GrayScaleEffect GrayScaleScript;
    public CameraFilterPack_FX_Glitch1 GlitchScript;
    public CameraFilterPack_Drawing_Paper2 PaperCameraScript;
	public CameraFilterPack_Noise_TV cameraFilterStaticScript;
	public CameraFilterPack_TV_MovieNoise cameraFilterMovieNoiseScript;
	public CameraFilterPack_Vision_Aura cameraFilterSecondaryBeastEffect;
	
	public static bool ShouldEnableGlitch;
	public static bool ShouldEnablePaperEffect;
	public static bool ShouldEnableVoidAmbianceEffect;
	public static bool ShouldEnableVoidGlitchEffect;
	public static bool ShouldEnableBeastSecondaryEffect;
	
	public static event Action RefreshCameraEffects;

	/// <summary>
	/// The instance that was current when this one was enabled; OnDestroy restores it.
	/// </summary>
	private CameraEffect originalReference;
	private Coroutine bwEffectRoutine;

	private void OnEnable() {
		if (Instance != null && Instance != this) {
			originalReference = Instance;
		}
		
		Instance = this;
		CheckCameraEffect();
	}

	private void Start() {
		// Subscribing in Start rather than OnEnable adds the handler once per object, even if the
		// object is enabled several times.
		RefreshCameraEffects += CheckCameraEffect;
	}

	/// <summary>
	/// Each filter is null-checked, so a camera that carries only some of them still works.
	/// </summary>
	private void CheckCameraEffect() {
		if (GlitchScript != null) {
			GlitchScript.enabled = ShouldEnableGlitch;
		}

		if (PaperCameraScript != null) {
			PaperCameraScript.enabled = ShouldEnablePaperEffect;
		}

		if (cameraFilterStaticScript != null) {
			// The TV noise filter follows the void glitch flag, while the movie noise filter
			// follows the void ambiance flag.
			cameraFilterStaticScript.enabled = ShouldEnableVoidGlitchEffect;
				}

		if (cameraFilterMovieNoiseScript != null) {
			cameraFilterMovieNoiseScript.enabled = ShouldEnableVoidAmbianceEffect;
		}

		if (cameraFilterSecondaryBeastEffect != null) {
			cameraFilterSecondaryBeastEffect.enabled = ShouldEnableBeastSecondaryEffect;
		}
	}

	/// <summary>
	/// These setters change the shared flag but apply it only to this instance; others pick it up
	/// on their next enable or refresh event.
	/// </summary>
	public void SetSecondaryBeastEffect(bool enable) {
		ShouldEnableBeastSecondaryEffect = enable;
		CheckCameraEffect();
	}

	public void SetGlitchEffect(bool enable) {
		ShouldEnableGlitch = enable;
		CheckCameraEffect();
	}

	public void SetVoidAmbianceEffect(bool status) {
		ShouldEnableVoidAmbianceEffect = status;
		CheckCameraEffect();
	}

	public void SetVoidGlitchEffect(bool status) {
		ShouldEnableVoidGlitchEffect = status;
		CheckCameraEffect();
	}

	public void SetPaperEffect(bool enable) {
		ShouldEnablePaperEffect = enable;
		CheckCameraEffect();
	}

    public void BlackAndWhite(float fadeinDuration, float duration, float fadeoutDuration, float effectTarget = 1f) {
	    // An earlier run of BWEffect is stopped by its handle, so it cannot turn the shader off early.
	    if (bwEffectRoutine != null) StopCoroutine(bwEffectRoutine);
        GrayScaleScript.enabled = true;
        // effectAmount starts at 1 because BWEffect fades only rampOffset in and fades
        // effectAmount back out.
        GrayScaleScript.effectAmount = 1f;
        bwEffectRoutine = StartCoroutine(BWEffect(fadeinDuration, duration, fadeoutDuration));
    }

    public void FadeGrayScale(float originValue, float endValue, float duration, bool shouldDisableAtTheEnd) {
	    StartCoroutine(fadeGrayScale(originValue, endValue, duration, shouldDisableAtTheEnd));
    }

    /// <summary>
    /// Runs three phases: rampOffset goes from 1 to 0 over fadeinDuration in scaled time, the
    /// effect holds for duration in real seconds, then effectAmount goes from 1 to 0 over
    /// fadeoutDuration before the shader is switched off. At 60 fps a 0.5 s fade-in takes about 30
    /// frames.
    /// </summary>
    private IEnumerator BWEffect(float fadeinDuration, float duration, float fadeoutDuration, float effectTarget = 1f) {
        WaitForEndOfFrame endFrameWait = new WaitForEndOfFrame();
        
        float t = 0f;
        
        while (t < 1f) {
            GrayScaleScript.rampOffset = Mathf.Lerp(1f, 0f, t);
            yield return endFrameWait;
            t += Time.deltaTime / fadeinDuration;
        }

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(duration));

        t = 0f;
        while (t < 1f) {
            GrayScaleScript.effectAmount = Mathf.Lerp(1f, 0f, t);
            yield return endFrameWait;
            t += Time.deltaTime / fadeoutDuration;
        }

        GrayScaleScript.enabled = false;
    }

    private IEnumerator fadeGrayScale(float originValue, float endValue, float duration, bool shouldDisableAtTheEnd) {
	    if (GrayScaleScript == null) {
		    yield break;
	    }

	    GrayScaleScript.enabled = true;

	    WaitForEndOfFrame endFrameWait = new WaitForEndOfFrame();

	    float t = 0;
	    while (t < 1f) {
		    GrayScaleScript.effectAmount = Mathf.Lerp(originValue, endValue, t);
		    yield return endFrameWait;
		    // Unscaled time keeps this fade moving while Time.timeScale is 0.
		    t += Time.unscaledDeltaTime / duration;
	    }

	    // The component stays enabled at endValue unless the caller asks for it to be turned off.
	    GrayScaleScript.enabled = !shouldDisableAtTheEnd;
    }

	private void OnDestroy() {
		// Unsubscribing before raising the event keeps this dying instance out of the refresh it
		// triggers.
		RefreshCameraEffects -= CheckCameraEffect;

		if (originalReference != null) {
			Instance = originalReference;
		}
		
		if (RefreshCameraEffects != null) {
			RefreshCameraEffects();
		}
	}
}
