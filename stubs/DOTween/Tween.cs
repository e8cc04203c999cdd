// Stand-in for DOTween (DG.Tweening): the tween object, its chainable settings and its frame step.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>A running animation of one value. The start value is read when the tween starts
    /// (its first update after the delay); each update sets the value at the eased time.</summary>
    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal Ease ease = Ease.OutQuad;
        internal float delay;
        internal float duration;
        internal double waited;
        internal double elapsed;
        internal bool started;
        internal bool paused;
        internal bool active = true;
        internal TweenCallback onComplete;
        internal Action startup;       // captures the start value
        internal Action<float> apply;  // sets the value at an eased position (1 = the end value)

        /// <summary>A destroyed UnityEngine.Object target compares equal to null.</summary>
        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        // 0.02f is a little under 0.02, so a 1 s tween would otherwise need a 51st frame of 0.02f.
        const double Tolerance = 1e-4;

        internal void Advance(float dt)
        {
            if (!active || paused) return;
            if (TargetDestroyed) { active = false; return; }
            if (!started)
            {
                waited += dt;
                if (waited < delay - Tolerance) return;
                dt = (float)System.Math.Max(0.0, waited - delay);   // the part of the frame left after the delay
                started = true;
                startup();
            }
            elapsed += dt;
            if (elapsed < duration - Tolerance) { apply(Evaluate(ease, (float)(elapsed / duration))); return; }
            apply(1f);
            active = false;
            onComplete?.Invoke();
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: const float s = 1.70158f; return t * t * ((s + 1f) * t - s);
                default: return -t * (t - 2f);   // OutQuad
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener() { }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>Waits this many seconds before the tween starts (no effect once it started).</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        /// <summary>Tags the tween for DOTween.Kill(id); compared with object.Equals, so boxed ints match.</summary>
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}
