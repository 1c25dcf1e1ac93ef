/*
 * Drives a full-screen fade by tweening a CanvasGroup's alpha with DOTween through one scene
 * instance reached by static methods. Every fade stores its tween in currentTweener, so a newer
 * call can complete or reset the running one before starting its own. m_Fading marks a fade in
 * progress and is cleared in each tween's OnComplete. LoadWithAnimation chains a fade-in and a
 * loading-text fade-in, runs the caller's load, then fades both out.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FadeGUI : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its own GameObject, so the
    /// static methods act on the first one.
    /// </summary>
    public static FadeGUI Instance;
    public CanvasGroup cGroup;
    public CanvasGroup loadingTextCanvas;
    public Image FadeImage;

    const float FULL_ALPHA = 1.0f;

    public Tweener currentTweener;

    /// <summary>
    /// True from the start of a fade until its OnComplete runs; LoadWithAnimation reads it to skip
    /// the animation entirely.
    /// </summary>
    private bool m_Fading;

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    public static void FadeIn(float duration)
    {
        Instance._fadeInWorker(duration);
    }

    public static void FadeIn(float duration, Color withColor)
    {
        Instance._fadeInWorker(duration, withColor);
    }

    private void _fadeInWorker(float duration, Color? withColor = null)
    {
        // A running tween is completed, alpha snapped to 0 and colour reset to black, so the
        // fade-in starts from transparent; a passed colour is applied after this and overrides the
        // black.
        if (currentTweener != null)
        {
            _resetFade();
        }

        if (withColor != null)
        {
            FadeImage.color = withColor.Value;
        }

        m_Fading = true;

        // FULL_ALPHA is the target alpha here (1.0, fully opaque), not a duration.
        currentTweener = cGroup.DOFade(FULL_ALPHA, duration).SetEase(Ease.InCubic).OnComplete(() => { m_Fading = false; });
    }

    public static void FadeOut(float duration)
    {
        Instance._fadeOutWorker(duration);
    }

    private void _fadeOutWorker(float duration)
    {
        // An in-flight fade is jumped to its end value so two tweens never drive cGroup's alpha at
        // once.
        if (m_Fading && (currentTweener != null))
        {
            currentTweener.Complete();
            currentTweener = null;
        }

        m_Fading = true;

        currentTweener = cGroup.DOFade(0.0f, duration).SetEase(Ease.InCubic).OnComplete(() => { cGroup.alpha = 0; m_Fading = false; });

    }

    public static void FadeInWithHold(float duration, float durationToHold)
    {
        Instance._fadeInWithHoldWorker(duration, durationToHold);
    }

    public static void FadeInWithHold(float duration, float durationToHold, Color withColor)
    {
        Instance._fadeInWithHoldWorker(duration, durationToHold, withColor);
    }

    private void _fadeInWithHoldWorker(float duration, float durationToHold, Color? withColor = null)
    {
        // Unlike _fadeInWorker, this resets only when m_Fading is set, not whenever a tween is
        // stored.
        if (m_Fading)
        {
            _resetFade();
        }

        if (withColor != null)
        {
            FadeImage.color = withColor.Value;
        }

        m_Fading = true;

        // Two stages over the same duration: e.g. duration 0.5 and durationToHold 2 give 0.5 s to
        // opaque, 2 s held, 0.5 s back to clear, then ResetFade restores black and alpha 0.
        currentTweener = cGroup.DOFade(FULL_ALPHA, duration).SetEase(Ease.InCubic).OnComplete(() =>
        {
            // The fade out is stored in currentTweener too, so a newer fade completes it first.
            currentTweener = cGroup.DOFade(0.0f, duration).SetEase(Ease.InCubic).SetDelay(durationToHold).OnComplete(() =>
            {
                m_Fading = false;
                ResetFade();
            });
        });
    }

    public static void ResetFade()
    {
        Instance._resetFade();
    }

    private void _resetFade()
    {
        if (currentTweener != null)
        {
            currentTweener.Complete(true);
            currentTweener = null;
        }

        cGroup.alpha = 0f;
        // Colour goes back to black so a later fade called without a colour shows black.
        FadeImage.color = Color.black;
    }

    public void LoadWithAnimation(System.Action loadNowCallback)
    {
        // While a fade is already running, the load callback runs at once with no overlay or
        // activity indicator.
        if (m_Fading)
        {
            loadNowCallback.Invoke();
            return;
        }

        _resetFade();
        FadeIn(0.5f);
        loadingTextCanvas.gameObject.SetActive(true);
        // The load runs only after the loading text has fully faded in, which takes as long as the
        // 0.5 s screen fade started just above.
        loadingTextCanvas.DOFade(FULL_ALPHA, 0.5f).SetEase(Ease.InCubic).OnComplete(() =>
        {
            try
            {
                InputController.StartActivityIndicatorWithTimeout(5);
                loadNowCallback.Invoke();

            }
            catch (Exception e)
            {
                // An exception from the load is logged to analytics instead of propagating, and
                // the finally block still fades the screen and text out and stops the indicator.
                Analytics.LogEvent(AnalyticsEvent.Error, new System.Collections.Generic.Dictionary<string, object>
                    {
                        {"content", "FadeGUI"},
                        {"type", "Exception"},
                        {"error", e.Message}
                    });
            }
            finally
            {
                FadeOut(0.5f);
                loadingTextCanvas.DOFade(0.0f, 0.5f).OnComplete(() => { loadingTextCanvas.gameObject.SetActive(false); }); ;
                InputController.StopActivityIndicator();
            }

        });
    }
}
