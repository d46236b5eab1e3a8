// Stand-in for the DOTween tweening library (DOTween: outside code).
// Tweens move a transform's world position or rotation over scaled game time; EngineHost.Tick steps them once per frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only two eases exist here, while DOTween's own enum has many more, such as Linear.
    /// </summary>
    public enum Ease { OutQuad, OutCubic }

    public abstract class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool started;

        internal abstract void Begin();
        internal abstract void Apply(float t);

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return t * (2 - t);
                case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                default: return t;
            }
        }
    }

    public abstract class Tweener : Tween { }

    internal class MoveTweener : Tweener
    {
        internal Vector3 from, to;
        internal override void Begin() { from = target.position; }
        internal override void Apply(float t) { target.position = t >= 1 ? to : from + (to - from) * t; }
    }

    internal class RotateTweener : Tweener
    {
        internal Quaternion from, to;
        internal override void Begin() { from = target.rotation; }
        internal override void Apply(float t) { target.rotation = t >= 1 ? to : Quaternion.Lerp(from, to, t); }
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        public static int TotalPlayingTweens() { return _tweens.Count; }

        internal static T Add<T>(T tween) where T : Tween { _tweens.Add(tween); return tween; }

        // Advances every tween; a finished one gets its end value exactly and is removed, as is one whose target was destroyed.
        internal static void Step(float deltaTime)
        {
            foreach (var tw in _tweens.ToArray())
            {
                if (!tw.target) { _tweens.Remove(tw); continue; }
                if (!tw.started) { tw.started = true; tw.Begin(); }
                tw.elapsed += deltaTime;
                float t = tw.duration <= 0 || tw.elapsed >= tw.duration ? 1f : tw.elapsed / tw.duration;
                tw.Apply(t >= 1 ? 1f : tw.Eased(t));
                if (t >= 1) _tweens.Remove(tw);
            }
        }

        internal static void Reset() { _tweens.Clear(); }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new MoveTweener { target = target, to = endValue, duration = duration });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(new RotateTweener { target = target, to = Quaternion.Euler(endValue), duration = duration });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
    }
}
