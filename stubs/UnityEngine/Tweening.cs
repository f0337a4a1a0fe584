// Stand-in for DOTween (DG.Tweening): transform tweens that interpolate over frames and call OnComplete at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Mimics DOTween's transform tweens: each shortcut registers a Tweener, and DOTween.Update
    /// advances it by dt. The Tweener eases OutQuad from the value read on its first update to the
    /// target, restarts for each loop and fires OnComplete once it is done.
    /// </summary>
    public delegate void TweenCallback();
    public enum RotateMode { FastBeyond360 }

    public class Tween
    {
        internal Transform target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal TweenCallback onComplete;
        internal bool started, killed;

        internal void Begin()
        {
            started = true;
            from = getter();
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
            // DOTween's default ease, OutQuad.
            setter(Vector3.LerpUnclamped(from, to, 1 - (1 - t) * (1 - t)));
            if (t < 1f) return true;
            killed = true;
            onComplete?.Invoke();
            return false;
        }
    }

    public sealed class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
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

        /// <summary>
        /// The snapping argument is ignored in this stub, whereas DOTween rounds the tweened values
        /// to whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration, bool snapping = false) =>
            Make(t, () => t.localPosition, v => t.localPosition = v, to, duration);
        public static Tweener DOLocalMoveY(this Transform t, float to, float duration, bool snapping = false)
        {
            // Only y moves: x and z are read each frame so other changes to them stay.
            return Make(t, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, to, 0), duration);
        }
        public static Tweener DOScale(this Transform t, Vector3 to, float duration) =>
            Make(t, () => t.localScale, v => t.localScale = v, to, duration);

        /// <summary>FastBeyond360 turns through the full angle (e.g. 0 to 3600 is ten turns).</summary>
        public static Tweener DORotate(this Transform t, Vector3 to, float duration, RotateMode mode) =>
            Make(t, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), to, duration);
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

        internal static void KillAll() => tweens.Clear();
    }
}
