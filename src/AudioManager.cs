using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds on a pool of AudioSources, adding a source when all are busy. A
/// source can be borrowed to be stopped early (an interruptable sound) and is then handed back.
/// </summary>
public static class AudioManager
{
    static GameObject pool;
    static readonly List<AudioSource> borrowed = new List<AudioSource>();

    public static void Play(AudioClip clip)
    {
        Play(clip, 0f);
    }

    /// <summary>Plays the clip after the delay in seconds.</summary>
    public static void Play(AudioClip clip, float delay)
    {
        if (clip == null)
            return;
        AudioSource source = FreeSource();
        source.clip = clip;
        source.PlayDelayed(delay);
    }

    public static void Play(ResourceManager.AudioLabel label)
    {
        Play(label, 0f);
    }

    public static void Play(ResourceManager.AudioLabel label, float delay)
    {
        Play(Resources.Load<AudioClip>("Audio/" + label), delay);
    }

    /// <summary>The sound of runic landing in the counter.</summary>
    public static void PlayRunicAdd()
    {
        Play(ResourceManager.AudioLabel.RunicSFX);
    }

    /// <summary>A source of the pool that no other sound uses until it is handed back.</summary>
    public static AudioSource GetInterruptableAudioSource()
    {
        AudioSource source = FreeSource();
        borrowed.Add(source);
        return source;
    }

    public static void ReturnInterruptableAudioSource(AudioSource source)
    {
        source.Stop();
        borrowed.Remove(source);
    }

    static AudioSource FreeSource()
    {
        if (!pool)
        {
            pool = new GameObject("AudioPool");
            borrowed.Clear();
        }
        foreach (AudioSource source in pool.GetComponents<AudioSource>())
            if (!source.isPlaying && !borrowed.Contains(source))
                return source;
        return pool.AddComponent<AudioSource>();
    }

    // Audio pool
    /// <summary>Raised with the pitch every game sound takes from now on.</summary>
    public static event System.Action<float> PitchChange;

    /// <summary>Sets the pitch of the game's sounds (the pool's sources follow PitchChange).</summary>
    public static void SetPitch(float pitch)
    {
        if (PitchChange != null)
            PitchChange(pitch);
    }
}
