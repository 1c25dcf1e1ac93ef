using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main HUD. It registers itself with ResourceManager; it is in its default state unless a
/// special state (the idle reward, ...) is switched on.
/// </summary>
public class mainGUI : MonoBehaviour
{
    /// <summary>The HUD's special states.</summary>
    public enum GUIState
    {
        IdleReward
    }

    static readonly HashSet<GUIState> statesOn = new HashSet<GUIState>();

    void Awake()
    {
        ResourceManager.mainGUI = this;
    }

    /// <summary>Switches a special state of the HUD on or off.</summary>
    public static void ToggleGUIState(GUIState state, bool on)
    {
        if (on)
            statesOn.Add(state);
        else
            statesOn.Remove(state);
    }

    /// <summary>True while no special state is on: the HUD in which mobs may appear.</summary>
    public bool isDefaultGUI()
    {
        return statesOn.Count == 0;
    }

    // Pickaxe glow
    /// <summary>
    /// The strength of the glowing pickaxes, pulsing between 0 and 1 once a second so that every
    /// glowing surface pulses in step.
    /// </summary>
    public float GlowAlphaLerp { get; private set; }

    void Update()
    {
        GlowAlphaLerp = Mathf.PingPong(Time.time, 1f);
    }
}
