/*
 * DoAnimation starts a coroutine that snaps the target to popColor at popScale and eases both back
 * to the colour it had and scale one over duration seconds. A new call stops the running pop
 * first, and m_running holds that coroutine until it ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A short pop: the target flashes to popColor and grows, then eases back over duration.</summary>
public class UIPopColorAnimation : MonoBehaviour
{
    public Graphic target;
    public Color popColor = Color.yellow;
    public float popScale = 1.3f;
    public float duration = 0.3f;

    Coroutine m_running;

    public void DoAnimation()
    {
        if (target == null)
            return;
        if (m_running != null)
            StopCoroutine(m_running);
        m_running = StartCoroutine(Pop());
    }

    IEnumerator Pop()
    {
        Color restColor = target.color;
        Transform t = target.transform;
        float time = 0f;
        while (time < duration)
        {
            // k rises from 0 to 1: with duration 0.3 and 0.15 seconds gone it is 0.5, halfway
            // back.
            float k = time / duration;
            target.color = Color.Lerp(popColor, restColor, k);
            t.localScale = Vector3.one * Mathf.Lerp(popScale, 1f, k);
            time += Time.deltaTime;
            yield return null;
        }
        target.color = restColor;
        t.localScale = Vector3.one;
        m_running = null;
    }
}
