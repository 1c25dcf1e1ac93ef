// Stand-in for DOTween (DG.Tweening): the CanvasGroup.DOFade shortcut and the Tweener settings the
// game chains on it (SetEase, SetDelay, OnComplete, Complete), stepped on the frame loop by a hidden
// runner.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// OutQuad is what a tween uses when SetEase is not called.
    /// </summary>
    public enum Ease { Linear, OutQuad, InCubic }

    /// <summary>
    /// A tween of one float. The start value is read when the tween starts (after its delay); once
    /// it has finished or been completed it is gone and further calls do nothing.
    /// </summary>
    public class Tweener
    {
        readonly UnityEngine.Object target;
        readonly Func<float> getter;
        readonly Action<float> setter;
        readonly float endValue;
        readonly float duration;
        internal readonly int createdFrame = Time.frameCount;
        float startValue, passed, delayLeft;
        bool started;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;
        internal bool done;

        internal Tweener(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetDelay(float delay) { delayLeft = delay; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        /// <summary>
        /// Jumps to the end value now (skipping any delay left) and runs OnComplete.
        /// </summary>
        public void Complete() { Complete(false); }

        /// <summary>
        /// withCallbacks concerns the inner callbacks of a sequence; a single tween has none, so this
        /// does the same as Complete().
        /// </summary>
        public void Complete(bool withCallbacks)
        {
            if (done) return;
            if (!target)
            {
                done = true;
                return;
            }
            Finish();
        }

        void Finish()
        {
            done = true;
            setter(endValue);
            onComplete?.Invoke();
        }

        internal void Step(float dt)
        {
            if (!target)
            {
                // The target was destroyed: the tween is dropped without callbacks.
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
                startValue = getter();
            }
            passed += dt;
            if (duration <= 0f || passed >= duration)
            {
                Finish();
                return;
            }
            setter(startValue + (endValue - startValue) * Evaluate(ease, passed / duration));
        }

        static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InCubic: return t * t * t;
                default: return t;
            }
        }
    }

    static class TweenLoop
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static Runner runner;

        sealed class Runner : MonoBehaviour
        {
            void Update() { Step(); }
        }

        /// <summary>
        /// Steps every tween by the frame's (scaled) delta time, from the frame after the one that
        /// created it.
        /// </summary>
        static void Step()
        {
            int frame = Time.frameCount;
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.done || t.createdFrame == frame) continue;
                try { t.Step(Time.deltaTime); }
                catch (Exception e) { Debug.LogException(e); }
            }
            tweens.RemoveAll(t => t.done);
        }

        internal static Tweener Add(Tweener t)
        {
            if (!runner)
            {
                // No runner: first use, or StandInPlayer.Reset() dropped the world with its tweens.
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                runner = go.AddComponent<Runner>();
            }
            tweens.Add(t);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenLoop.Add(new Tweener(target, () => target.alpha, v => target.alpha = v, endValue, duration));
        }
    }
}
