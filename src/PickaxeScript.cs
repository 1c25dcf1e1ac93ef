using System;
using UnityEngine;

/// <summary>The pickaxe in the scene: it swings when the player taps.</summary>
public class PickaxeScript : MonoBehaviour
{
    const string SwingAnimation = "PickaxeSwing";

    public static PickaxeScript Instance;

    /// <summary>Raised when the pickaxe's textures change, so parts of the model can follow.</summary>
    public event Action TextureUpdateEvent;

    public Animation swingAnimation;

    /// <summary>How many swings the pickaxe has made.</summary>
    public int SwingCount { get; private set; }

    void Awake()
    {
        Instance = this;
        PickaxeController.PickaxeSwitched += OnPickaxeSwitched;
    }

    void OnDestroy()
    {
        PickaxeController.PickaxeSwitched -= OnPickaxeSwitched;
    }

    /// <summary>Starts a swing without waiting for it; the hit itself is GameData.touchPick.</summary>
    public void SwingPickaxeAsync()
    {
        SwingCount++;
        if (swingAnimation != null)
            swingAnimation.Play(SwingAnimation, PlayMode.StopAll);
    }

    void OnPickaxeSwitched()
    {
        if (TextureUpdateEvent != null)
            TextureUpdateEvent();
    }

    // Prestige
    const string PrestigeSpinAnimation = "PickaxePrestigeSpin";

    /// <summary>How long the prestige spin lasts, in seconds.</summary>
    public const float PrestigeSpinDuration = 1.5f;

    /// <summary>Spins the pickaxe for the prestige, then calls onDone (on the frame loop).</summary>
    public void PrestigeSpin(Action onDone)
    {
        if (swingAnimation != null)
            swingAnimation.Play(PrestigeSpinAnimation, PlayMode.StopAll);
        StartCoroutine(PrestigeSpinRoutine(onDone));
    }

    System.Collections.IEnumerator PrestigeSpinRoutine(Action onDone)
    {
        yield return new WaitForSeconds(PrestigeSpinDuration);
        if (onDone != null)
            onDone();
    }
}
