// Stand-in for DOTween (DG.Tweening): transform tweens that interpolate over frames and call OnComplete at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic }

    public class Tween
    {
        internal Transform target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from, to;
        internal bool relativeEnd;
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool started, killed;

        public bool IsActive() => !killed;

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete)
            {
                if (!started) Begin();
                setter(to);
                killed = true;
                onComplete?.Invoke();
            }
            killed = true;
        }

        internal void Begin()
        {
            started = true;
            from = getter();
            if (relativeEnd) to = from + to;
        }

        /// <summary>Returns false when the tween has ended.</summary>
        internal bool Update(float dt)
        {
            if (killed) return false;
            if (!ReferenceEquals(target, null) && target == null) { killed = true; return false; }
            if (!started) Begin();
            elapsed += dt;
            while (duration > 0 && elapsed >= duration && (loops < 0 || loopsDone + 1 < loops))
            {
                elapsed -= duration;
                loopsDone++;
            }
            float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
            setter(Vector3.LerpUnclamped(from, to, Eval(ease, t)));
            if (t < 1f) return true;
            killed = true;
            onComplete?.Invoke();
            return false;
        }

        static float Eval(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (-2 * t + 2) * (-2 * t + 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public sealed class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Make(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            var t = new Tweener { target = target, getter = get, setter = set, to = to, duration = duration };
            DOTween.Add(t);
            return t;
        }

        public static Tweener DOMove(this Transform t, Vector3 to, float duration, bool snapping = false) =>
            Make(t, () => t.position, v => t.position = v, to, duration);
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration, bool snapping = false) =>
            Make(t, () => t.localPosition, v => t.localPosition = v, to, duration);
        public static Tweener DOLocalMoveY(this Transform t, float to, float duration, bool snapping = false)
        {
            // Only y moves: x and z are read each frame so other changes to them stay.
            return Make(t, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, to, 0), duration);
        }
        public static Tweener DOScale(this Transform t, Vector3 to, float duration) =>
            Make(t, () => t.localScale, v => t.localScale = v, to, duration);
        public static Tweener DOScale(this Transform t, float to, float duration) => t.DOScale(new Vector3(to, to, to), duration);

        /// <summary>FastBeyond360 turns through the full angle (e.g. 0 to 3600 is ten turns); Fast takes the short way.</summary>
        public static Tweener DORotate(this Transform t, Vector3 to, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(t, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), to, duration, mode);

        static Tweener Rotate(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration, RotateMode mode)
        {
            var tw = Make(t, get, set, to, duration);
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd) tw.relativeEnd = true;
            else if (mode == RotateMode.Fast)
                tw.getter = () =>
                {
                    var f = get();
                    return new Vector3(Near(f.x, to.x), Near(f.y, to.y), Near(f.z, to.z));
                };
            return tw;
        }

        static float Near(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180) d -= 360;
            if (d < -180) d += 360;
            return to - d;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t) => tweens.Add(t);

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                bool alive;
                try { alive = t.Update(dt); }
                catch (Exception e) { Debug.LogException(e); alive = false; }
                if (!alive) tweens.Remove(t);
            }
        }

        public static int KillAll(bool complete = false)
        {
            var all = tweens.ToArray();
            tweens.Clear();
            foreach (var t in all) t.Kill(complete);
            return all.Length;
        }
    }
}
