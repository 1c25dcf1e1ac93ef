/*
 * Plays an ambient clip on an audio source borrowed from AudioManager for the object's lifetime,
 * and hands the source back when the object is destroyed.
 */
using UnityEngine;

public class WastelandEffect : MonoBehaviour {

    public AudioClip AmbientAudioClip;
    AudioSource InterruptibleAudioSource;

    void Start()
    {
        InterruptibleAudioSource = AudioManager.GetInterruptableAudioSource();

        if (InterruptibleAudioSource != null)
        {
            InterruptibleAudioSource.clip = AmbientAudioClip;
            InterruptibleAudioSource.Play();
        }
    }

    void OnDestroy()
    {
        // Skips the return when Start got no source.
        if (InterruptibleAudioSource != null)
        {
            AudioManager.ReturnInterruptableAudioSource(InterruptibleAudioSource);
        }
    }
}
