using System;
using UnityEngine;

/// <summary>
/// The ocean biome's underwater effect. While it is enabled, the game's sounds are muffled:
/// OceanEffectStatus tells the listeners when it comes on and goes off.
/// </summary>
public class OceanEffectScript : MonoBehaviour
{
    /// <summary>Raised with true when the effect comes on, false when it goes off.</summary>
    public static event Action<bool> OceanEffectStatus;

    /// <summary>True while the underwater effect is on.</summary>
    public static bool IsEnabled { get; private set; }

    void OnEnable()
    {
        SetStatus(true);
    }

    void OnDisable()
    {
        SetStatus(false);
    }

    static void SetStatus(bool status)
    {
        IsEnabled = status;
        if (OceanEffectStatus != null)
            OceanEffectStatus(status);
    }
}
