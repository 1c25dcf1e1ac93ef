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
}
