// Stand-in for DOTween (DG.Tweening): the tween list, its frame driver, Kill/KillAll and the enums.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InBack, OutQuad }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum PathType { Linear }
    public enum PathMode { TopDown2D }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        /// <summary>The live tweens; dropped when the driver's GameObject was destroyed (the engine
        /// resets by destroying every GameObject).</summary>
        internal static List<Tween> Tweens
        {
            get { if (driver == null) tweens.Clear(); return tweens; }
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (driver == null)
            {
                tweens.Clear();
                driver = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
            return t;
        }

        /// <summary>Advances every tween; iterates over a copy, so callbacks may add or kill tweens.
        /// A callback that throws does not hold up the others; its exception is rethrown after.</summary>
        internal static void Step(float dt)
        {
            Exception error = null;
            foreach (Tween t in tweens.ToArray())
            {
                try { t.Advance(dt); }
                catch (Exception e) { if (error == null) error = e; }
            }
            tweens.RemoveAll(t => !t.active);
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        internal static int KillWhere(Predicate<Tween> match)
        {
            int n = 0;
            foreach (Tween t in Tweens.ToArray())
            {
                if (!t.active || !match(t)) continue;
                n++;
                t.active = false;
            }
            tweens.RemoveAll(t => !t.active);
            return n;
        }

        /// <summary>Kills the tweens whose id equals idOrTarget (object.Equals) or whose target is it;
        /// returns how many.</summary>
        public static int Kill(object idOrTarget)
        {
            if (idOrTarget == null) return 0;
            return KillWhere(t => Equals(t.id, idOrTarget) || ReferenceEquals(t.target, idOrTarget));
        }

        public static int KillAll() => KillWhere(t => true);
    }
}

namespace DG.Tweening.Core
{
    /// <summary>The behaviour on the "[DOTween]" GameObject that advances all tweens each frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Step(Time.deltaTime); }
    }
}
