// Stand-in for DOTween (DG.Tweening): the DO... shortcuts on Transform, SpriteRenderer and Component.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener Make(Component target, float duration, Action startup, Action<float> apply)
        {
            return DOTween.Add(new Tweener { target = target, duration = duration, startup = startup, apply = apply });
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float e) => a + (b - a) * e;

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => from = target.position, e => target.position = Lerp(from, endValue, e));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => from = target.localScale, e => target.localScale = Lerp(from, endValue, e));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Tweens only the x of localScale.</summary>
        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return Make(target, duration, () => from = target.localScale.x, e =>
            {
                Vector3 s = target.localScale;
                s.x = from + (endValue - from) * e;
                target.localScale = s;
            });
        }

        /// <summary>Tweens eulerAngles: Fast takes the shortest way on each axis, FastBeyond360 turns
        /// by the whole difference (-361 from 0 is a full turn and one degree).</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, change = Vector3.zero;
            return Make(target, duration, () =>
            {
                from = target.eulerAngles;
                change = endValue - from;
                if (mode == RotateMode.Fast) change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
            }, e => target.eulerAngles = e >= 1f ? endValue : from + change * e);
        }

        static float Shortest(float d)
        {
            d %= 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }

        /// <summary>Shakes localRotation by punch (degrees) and ends exactly where it began.</summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Quaternion fromRot = Quaternion.identity;
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => { fromRot = target.localRotation; from = target.localEulerAngles; }, e =>
            {
                if (e >= 1f) target.localRotation = fromRot;
                else target.localEulerAngles = from + punch * Shake(e, vibrato, elasticity);
            });
        }

        /// <summary>Shakes localScale by punch and ends exactly where it began.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => from = target.localScale, e =>
                target.localScale = e >= 1f ? from : from + punch * Shake(e, vibrato, elasticity));
        }

        /// <summary>A decaying oscillation: vibrato swings, the first one the full punch, the swings
        /// back scaled by elasticity (0..1), zero at both ends.</summary>
        static float Shake(float e, int vibrato, float elasticity)
        {
            if (e <= 0f || e >= 1f) return 0f;
            float s = Mathf.Sin(e * Mathf.Max(1, vibrato) * Mathf.PI);
            if (s < 0f) s *= Mathf.Clamp01(elasticity);
            return s * (1f - e);
        }

        /// <summary>Moves the position along straight segments from the start position through each
        /// waypoint in order, at constant speed.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            Vector3[] pts = null;
            float[] dist = null;
            return Make(target, duration, () =>
            {
                pts = new Vector3[path.Length + 1];
                pts[0] = target.position;
                path.CopyTo(pts, 1);
                dist = new float[pts.Length];
                for (int i = 1; i < pts.Length; i++) dist[i] = dist[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
            }, e =>
            {
                int last = pts.Length - 1;
                float d = Mathf.Clamp01(e) * dist[last];
                if (e >= 1f || dist[last] <= 0f) { target.position = pts[last]; return; }
                int k = 1;
                while (k < last && dist[k] < d) k++;
                float seg = dist[k] - dist[k - 1];
                target.position = Lerp(pts[k - 1], pts[k], seg > 0f ? (d - dist[k - 1]) / seg : 1f);
            });
        }

        /// <summary>Tweens the alpha of the SpriteRenderer's color.</summary>
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float from = 0f;
            return Make(target, duration, () => from = target.color.a, e =>
            {
                Color c = target.color;
                c.a = from + (endValue - from) * e;
                target.color = c;
            });
        }

        /// <summary>Kills the tweens whose target is this component, without completing them;
        /// returns how many.</summary>
        public static int DOKill(this Component target)
        {
            return DOTween.KillWhere(t => ReferenceEquals(t.target, target));
        }

        /// <summary>Holds the tweens whose target is this component; returns how many were playing.</summary>
        public static int DOPause(this Component target)
        {
            int n = 0;
            foreach (Tween t in DOTween.Tweens)
            {
                if (!t.active || t.paused || !ReferenceEquals(t.target, target)) continue;
                t.paused = true;
                n++;
            }
            return n;
        }
    }
}
