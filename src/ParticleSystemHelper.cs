/*
 * Lets UnityEvents trigger Emit or Play on a particle system, defaulting to one on the same
 * GameObject.
 */
using UnityEngine;

public class ParticleSystemHelper : MonoBehaviour
{
    public ParticleSystem targetParticleSystem;

    private void Awake()
    {
        if (null == targetParticleSystem)
        {
            // Runs only when no system was assigned in the Inspector.
            targetParticleSystem = GetComponent<ParticleSystem>();
        }
    }

    public void Emit(int numParticles)
    {
        if (null == targetParticleSystem)
        {
            // Emit is a no-op when no system was found. Play has no such guard.
            return;
        }

        targetParticleSystem.Emit(numParticles);
    }

    public void Play()
    {
        targetParticleSystem.Play();
    }
}
