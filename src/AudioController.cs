using UnityEngine;

/// <summary>Plays a sound by its id: the clip Resources/Audio/&lt;id&gt;, through AudioManager.</summary>
public static class AudioController
{
    public static void Play(string audioId)
    {
        if (!string.IsNullOrEmpty(audioId))
            AudioManager.Play(Resources.Load<AudioClip>("Audio/" + audioId));
    }
}
