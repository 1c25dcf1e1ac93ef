/*
 * Plays each clip once on the given audio source, one after another, each after its own delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudibleSFX : MonoBehaviour
{
    public AudioClip[] EffectsToPlay;
    public AudioSource AudioSourceToUse;
    public float[] Delays;

    private void Start()
    {
        StartCoroutine(StartDelay());
    }

    IEnumerator StartDelay()
    {
        // Delays needs at least as many entries as EffectsToPlay, and each delay counts from the
        // previous clip.
        for(int i = 0; i < EffectsToPlay.Length; i++)
        {
            yield return new WaitForSeconds(Delays[i]);
            AudioSourceToUse.PlayOneShot(EffectsToPlay[i]);
        }
    }

    private void Update()
    {
        
    }
}
