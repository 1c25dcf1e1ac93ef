/*
 * Plays a burst of runic particles sized to a purchase count, with a falling sound and a short
 * delayed start, and plays an add sound when particles collide.
 */
using System.Collections;
using UnityEngine;

public class RunicPurchasedParticleSystem : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem runicParticleSystem;

    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private AudioClip runicFallAudio;

    private bool isPlaying;

    public void StartRunicFlow(int count)
    {
        // The count is capped at 500, so a count of 2000 still emits one burst of 500 particles.
        count = Mathf.Min(count, 500);
        runicParticleSystem.emission.SetBursts(new ParticleSystem.Burst[]
        {
            new ParticleSystem.Burst(0f, count)
        });

        audioSource.PlayOneShot(runicFallAudio);
        StartCoroutine(DelayStart());
    }

    private IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(0.5f);
        runicParticleSystem.Play();
    }

    private void OnParticleCollision(GameObject other)
    {
        if (!isPlaying)
        {
            // The flag drops further collisions until the queued sound plays, so a burst of hits
            // gives at most one sound every 0.1 seconds.
            isPlaying = true;
            StartCoroutine(queueAudioEffect());
        }
    }

    private IEnumerator queueAudioEffect()
    {
        yield return new WaitForSeconds(0.1f);
        AudioManager.PlayRunicAdd();
        isPlaying = false;
    }
}
