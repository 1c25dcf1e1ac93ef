using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens a graphic's colour from fromColor to toColor over duration seconds of unscaled time;
/// played with reverse set it goes back from toColor to fromColor.
/// </summary>
public class UITweenColor : MonoBehaviour
{
    public Graphic target;
    public Color fromColor = Color.clear;
    public Color toColor = Color.white;
    public float duration = 0.25f;
    /// <summary>Set before Play to run the tween backwards.</summary>
    public bool reverse;

    float m_elapsed;
    bool m_playing;

    /// <summary>Starts the tween from its first colour (the last one when reversed).</summary>
    public void Play()
    {
        m_elapsed = 0f;
        m_playing = true;
        Apply(0f);
    }

    void Update()
    {
        if (!m_playing)
            return;

        m_elapsed += Time.unscaledDeltaTime;
        float t = duration > 0f ? Mathf.Clamp01(m_elapsed / duration) : 1f;
        Apply(t);
        if (t >= 1f)
            m_playing = false;
    }

    void Apply(float t)
    {
        if (target == null)
            return;
        target.color = reverse ? Color.Lerp(toColor, fromColor, t) : Color.Lerp(fromColor, toColor, t);
    }
}
