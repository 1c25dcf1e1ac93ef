/*
 * Plays volcano ambience on an audio source borrowed from AudioManager, and enables the heat-wave
 * object only when the graphics quality setting is above 1. The source is handed back when the
 * object is destroyed.
 */
using UnityEngine;

public class VolcanoEffect : MonoBehaviour {

    public AudioClip VolcanoAmbience;
    public GameObject HeatWaveEffect;
    AudioSource InterruptibleAudioSource;

    void Start()
    {
        InterruptibleAudioSource = AudioManager.GetInterruptableAudioSource();

        // When no source is available, no ambience plays and nothing is returned later.
        if (InterruptibleAudioSource != null)
        {
            InterruptibleAudioSource.clip = VolcanoAmbience;
            InterruptibleAudioSource.Play();
        }

        //Handling Heat Wave effect based on the Quality We are in
        if (GameData.gfxQualitySetting > 1)
        {
            HeatWaveEffect.SetActive(true);
        }
    }

    void OnDestroy()
    {
        if (InterruptibleAudioSource != null)
        {
            AudioManager.ReturnInterruptableAudioSource(InterruptibleAudioSource);
        }
    }
}
