// Replacement for the DOTween library (not the library itself): the tweens that the scripts start,
// run on the engine stand-in's clock. A tween takes its start value on its first frame, eases
// towards its end value and ends exactly on it; later tweens on one target win over earlier ones.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, InBack, OutBack }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal TweenCallback onComplete;
        internal Ease ease = Ease.OutQuad;
    }

    public class Tweener : Tween
    {
        readonly Transform target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 end;
        readonly double duration;
        readonly int createdFrame = Engine.frameCount;
        Vector3 start;
        double elapsed = -1;

        internal Tweener(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
        }

        /// <summary>Advances one frame; false once the tween has ended or its target is gone.</summary>
        internal bool Update()
        {
            if (target.gameObject.destroyed)
                return false;
            if (createdFrame == Engine.frameCount)
                return true;
            if (elapsed < 0)
            {
                start = getter();
                elapsed = 0;
            }
            elapsed += Engine.FrameTime;
            if (elapsed >= duration - 1e-6)
            {
                setter(end);
                onComplete?.Invoke();
                return false;
            }
            setter(start + (end - start) * Evaluate(ease, (float)(elapsed / duration)));
            return true;
        }

        static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                default: return -t * (t - 2f);
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Tweener tween)
        {
            Engine.AddTicker(Update);
            tweens.Add(tween);
            return tween;
        }

        static void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (!tween.Update())
                    tweens.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration));

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(new Tweener(target, () => target.position, v => target.position = v, endValue, duration));
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}

// Imported by GameController; the replacement has nothing in it.
namespace DG.Tweening.Plugins.Options { }
