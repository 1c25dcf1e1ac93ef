using UnityEngine;

/// <summary>The Sono pickaxe: it plays records; the save keeps the tracks heard.</summary>
public class SonoPickaxeScript : MonoBehaviour
{
    /// <summary>The tracks a Sono record can play.</summary>
    public enum SonoAudioTracks
    {
        Track1,
        Track2,
        Track3,
        Track4
    }
}
