// Stand-in for LeanTween (global LeanTween, LTDescr, LTRect, LeanTweenType): the tweens the game
// starts (value, move, moveX/Y, scale, rotateLocal, size, alphaCanvas, LTRect move/scale/alpha),
// eased and stepped on the frame loop by a hidden runner; cancel and isTweening by id.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeInQuad, easeOutQuad, easeInOutQuad,
    easeInCubic, easeOutCubic, easeInOutCubic,
    easeInSine, easeOutSine, easeInOutSine,
    easeInExpo, easeOutExpo, easeInOutExpo,
    easeInBack, easeOutBack, easeInOutBack,
    easeInElastic, easeOutElastic, easeInOutElastic,
    easeInBounce, easeOutBounce, easeInOutBounce
}

/// <summary>
/// A rectangle for IMGUI drawing whose position, size and alpha tweens can change.
/// </summary>
public class LTRect
{
    public float x { get; set; }
    public float y { get; set; }
    public float width { get; set; }
    public float height { get; set; }
    public float alpha { get; set; } = 1f;

    public LTRect(float x, float y, float width, float height)
    {
        this.x = x; this.y = y; this.width = width; this.height = height;
    }

    public Rect rect { get { return new Rect(x, y, width, height); } }
}

/// <summary>
/// One running tween. The start value is read when the tween starts (after its delay), so a
/// delayed tween carries on from where an earlier one left off.
/// </summary>
public class LTDescr
{
    readonly UnityEngine.Object target;
    readonly bool bound;
    readonly Func<Vector3> readStart;
    readonly Action<Vector3> apply;
    readonly Vector3 to;
    readonly float time;
    internal readonly int createdFrame = Time.frameCount;
    Vector3 start;
    float delayLeft, passed;
    bool started, forward = true;
    int legsLeft = 1; // legs still to run, counting the current one; -1 = without end
    LeanTweenType ease = LeanTweenType.linear;
    Action<float> onUpdate;
    Action onComplete;
    internal bool done;

    internal LTDescr(int id, UnityEngine.Object target, Func<Vector3> readStart, Vector3 to, float time, Action<Vector3> apply)
    {
        this.id = id;
        this.target = target;
        bound = !ReferenceEquals(target, null);
        this.readStart = readStart;
        this.to = to;
        this.time = time;
        this.apply = apply;
    }

    public int id { get; }
    public int uniqueId { get { return id; } }

    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setDelay(float delay) { delayLeft = delay; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    /// <summary>
    /// Runs there and back <paramref name="loops"/> times, then completes back at the start value;
    /// zero or a negative count runs without end.
    /// </summary>
    public LTDescr setLoopPingPong(int loops)
    {
        legsLeft = loops > 0 ? loops * 2 : -1;
        return this;
    }

    internal void Step(float dt)
    {
        if (bound && !target)
        {
            // The object was destroyed: the tween is dropped without callbacks.
            done = true;
            return;
        }
        if (delayLeft > 0f)
        {
            delayLeft -= dt;
            if (delayLeft > 0f) return;
            dt = -delayLeft;
            delayLeft = 0f;
        }
        if (!started)
        {
            started = true;
            start = readStart();
        }
        passed += dt;
        while (time > 0f && passed >= time && legsLeft != 1)
        {
            passed -= time;
            if (legsLeft > 0) legsLeft--;
            forward = !forward;
        }
        if (time <= 0f || passed >= time)
        {
            done = true;
            Vector3 end = forward ? to : start;
            apply?.Invoke(end);
            onUpdate?.Invoke(end.x);
            onComplete?.Invoke();
            return;
        }
        float f = passed / time;
        float e = LeanTweenEase.Evaluate(ease, forward ? f : 1f - f);
        Vector3 v = start + (to - start) * e;
        apply?.Invoke(v);
        onUpdate?.Invoke(v.x);
    }
}

static class LeanTweenEase
{
    const float Back = 1.70158f;

    internal static float Evaluate(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2f - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - Pow(-2f * t + 2f, 2f) / 2f;
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: return 1f - Pow(1f - t, 3f);
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Pow(-2f * t + 2f, 3f) / 2f;
            case LeanTweenType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeInOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
            case LeanTweenType.easeInExpo: return t <= 0f ? 0f : Pow(2f, 10f * t - 10f);
            case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - Pow(2f, -10f * t);
            case LeanTweenType.easeInOutExpo:
                if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                return t < 0.5f ? Pow(2f, 20f * t - 10f) / 2f : (2f - Pow(2f, -20f * t + 10f)) / 2f;
            case LeanTweenType.easeInBack: return (Back + 1f) * t * t * t - Back * t * t;
            case LeanTweenType.easeOutBack: return 1f + (Back + 1f) * Pow(t - 1f, 3f) + Back * Pow(t - 1f, 2f);
            case LeanTweenType.easeInOutBack:
            {
                const float c = Back * 1.525f;
                return t < 0.5f
                    ? Pow(2f * t, 2f) * ((c + 1f) * 2f * t - c) / 2f
                    : (Pow(2f * t - 2f, 2f) * ((c + 1f) * (2f * t - 2f) + c) + 2f) / 2f;
            }
            case LeanTweenType.easeInElastic:
                if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                return -Pow(2f, 10f * t - 10f) * (float)Math.Sin((10f * t - 10.75f) * (2 * Math.PI / 3));
            case LeanTweenType.easeOutElastic:
                if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                return Pow(2f, -10f * t) * (float)Math.Sin((10f * t - 0.75f) * (2 * Math.PI / 3)) + 1f;
            case LeanTweenType.easeInOutElastic:
            {
                if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                float s = (float)Math.Sin((20f * t - 11.125f) * (2 * Math.PI / 4.5));
                return t < 0.5f ? -(Pow(2f, 20f * t - 10f) * s) / 2f : Pow(2f, -20f * t + 10f) * s / 2f + 1f;
            }
            case LeanTweenType.easeInBounce: return 1f - BounceOut(1f - t);
            case LeanTweenType.easeOutBounce: return BounceOut(t);
            case LeanTweenType.easeInOutBounce: return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f;
            default: return t;
        }
    }

    static float Pow(float a, float b) { return (float)Math.Pow(a, b); }

    static float BounceOut(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}

public static partial class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static Runner runner;
    static int lastId;

    sealed class Runner : MonoBehaviour
    {
        void LateUpdate() { Step(); }
    }

    /// <summary>
    /// Steps every tween by the frame's (scaled) delta time, after every behaviour's Update however late
    /// the runner was made (a mob checks a press where the frame found it). A tween is first stepped on the frame
    /// after the one that started it.
    /// </summary>
    static void Step()
    {
        int frame = Time.frameCount;
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.done || d.createdFrame == frame) continue;
            try { d.Step(Time.deltaTime); }
            catch (Exception e) { Debug.LogException(e); }
            if (d.done) tweens.Remove(d);
        }
    }

    static LTDescr Add(UnityEngine.Object target, Func<Vector3> readStart, Vector3 to, float time, Action<Vector3> apply)
    {
        if (!runner)
        {
            // No runner: first use, or StandInPlayer.Reset() dropped the world with its tweens.
            tweens.Clear();
            GameObject go = new GameObject("[LeanTween]");
            go.hideFlags = HideFlags.HideAndDontSave;
            runner = go.AddComponent<Runner>();
        }
        LTDescr d = new LTDescr(++lastId, target, readStart, to, time, apply);
        tweens.Add(d);
        return d;
    }

    static Vector3 One(float v) { return new Vector3(v, 0f, 0f); }

    /// <summary>
    /// Tweens a plain number; setOnUpdate receives it each frame.
    /// </summary>
    public static LTDescr value(float from, float to, float time)
    {
        return Add(null, () => One(from), One(to), time, null);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, () => t.position, to, time, v => t.position = v);
    }

    public static LTDescr move(LTRect rect, Vector2 to, float time)
    {
        return Add(null, () => new Vector3(rect.x, rect.y, 0f), to, time, v => { rect.x = v.x; rect.y = v.y; });
    }

    public static LTDescr moveX(RectTransform rectTransform, float to, float time)
    {
        return Add(rectTransform, () => One(rectTransform.anchoredPosition.x), One(to), time, v =>
        {
            Vector2 p = rectTransform.anchoredPosition;
            p.x = v.x;
            rectTransform.anchoredPosition = p;
        });
    }

    public static LTDescr moveY(RectTransform rectTransform, float to, float time)
    {
        return Add(rectTransform, () => One(rectTransform.anchoredPosition.y), One(to), time, v =>
        {
            Vector2 p = rectTransform.anchoredPosition;
            p.y = v.x;
            rectTransform.anchoredPosition = p;
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, () => t.localScale, to, time, v => t.localScale = v);
    }

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time)
    {
        return Add(rectTransform, () => rectTransform.localScale, to, time, v => rectTransform.localScale = v);
    }

    /// <summary>
    /// Tweens the rectangle's width and height.
    /// </summary>
    public static LTDescr scale(LTRect rect, Vector2 to, float time)
    {
        return Add(null, () => new Vector3(rect.width, rect.height, 0f), to, time, v => { rect.width = v.x; rect.height = v.y; });
    }

    /// <summary>
    /// Tweens the local Euler angles, each angle going the short way round to its target.
    /// </summary>
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, () =>
        {
            Vector3 a = t.localEulerAngles;
            return new Vector3(to.x + Mathf.DeltaAngle(to.x, a.x), to.y + Mathf.DeltaAngle(to.y, a.y), to.z + Mathf.DeltaAngle(to.z, a.z));
        }, to, time, v => t.localEulerAngles = v);
    }

    public static LTDescr size(RectTransform rectTransform, Vector2 to, float time)
    {
        return Add(rectTransform, () => rectTransform.sizeDelta, to, time, v => rectTransform.sizeDelta = v);
    }

    public static LTDescr alpha(LTRect rect, float to, float time)
    {
        return Add(null, () => One(rect.alpha), One(to), time, v => rect.alpha = v.x);
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return Add(canvasGroup, () => One(canvasGroup.alpha), One(to), time, v => canvasGroup.alpha = v.x);
    }

    /// <summary>
    /// Stops the tween with this id (id or uniqueId) without completing it; an unknown or
    /// finished id is ignored.
    /// </summary>
    public static void cancel(int uniqueId)
    {
        LTDescr d = tweens.Find(x => x.uniqueId == uniqueId && !x.done);
        if (d == null) return;
        d.done = true;
        tweens.Remove(d);
    }

    /// <summary>
    /// True while the tween with this id is waiting out its delay or running.
    /// </summary>
    public static bool isTweening(int uniqueId)
    {
        return runner && tweens.Exists(x => x.uniqueId == uniqueId && !x.done);
    }
}
