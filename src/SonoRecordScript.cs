/*
 * Shows a random record material, then reports the label at the same index through Callback, so
 * the label and material arrays must stay aligned.
 */
using System;
using UnityEngine;

public class SonoRecordScript : MonoBehaviour
{
    public Material[] AudioRecordMaterials;
    public AudioClip[] AudioRecordSounds;
    public SonoPickaxeScript.SonoAudioTracks[] AudioRecordLabels;

    public Action<SonoPickaxeScript.SonoAudioTracks> Callback;

    public Renderer thisRenderer;

    private int lastRandomIndex;


    void Start()
    {
        
    }

    public void UpdateRandomTrack()
    {
        // The integer overload excludes the maximum, so the index stays within the array.
        lastRandomIndex = UnityEngine.Random.Range(0, AudioRecordMaterials.Length);
        thisRenderer.material = AudioRecordMaterials[lastRandomIndex];
    }

    public void SetRandomTrackComplete()
    {
        // Callback must be assigned before this is called.
        Callback(AudioRecordLabels[lastRandomIndex]);
    }
}
