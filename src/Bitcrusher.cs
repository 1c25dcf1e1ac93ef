using UnityEngine;

/// <summary>
/// The retro sound filter on an audio source: while it is on, the sound is crushed to fewer bits.
/// The stand-in engine plays no audio, so the state is what it holds.
/// </summary>
public class Bitcrusher : MonoBehaviour
{
    /// <summary>Turns the filter on or off.</summary>
    public void SetState(bool state)
    {
        enabled = state;
    }
}
