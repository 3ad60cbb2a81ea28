// Stand-in for DOTween (DG.Tweening): tweens advanced by UnityEngine.EngineLoop.TweenStep.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public class DOTween
    {
        static readonly List<Tween> _active = new List<Tween>();

        static DOTween()
        {
            EngineLoop.TweenStep = Step;
            EngineLoop.ResetHooks += _active.Clear;
        }

        internal static void Add(Tween t)
        {
            _active.Add(t);
        }

        internal static void Remove(Tween t)
        {
            _active.Remove(t);
        }

        static void Step(float dt)
        {
            foreach (Tween t in _active.ToArray())
            {
                if (t._killed)
                    continue;
                if (t.TargetDestroyed())
                {
                    t._killed = true;
                    continue;
                }
                t._elapsed += dt;
                t.Advance(t._elapsed - t._delay);
                if (t._done)
                    t._killed = true;
            }
            _active.RemoveAll(t => t._killed);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, () => new Vector3(getter(), 0, 0), v => setter(v.x), new Vector3(endValue, 0, 0), duration);
        }
    }

    public static class DOTweenModuleUI
    {
        /// <summary>
        /// The snapping argument is ignored here and in the ShortcutExtensions methods, whereas
        /// DOTween rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => new Vector3(target.value, 0, 0), v => target.value = v.x, new Vector3(endValue, 0, 0), duration);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.localPosition, v =>
            {
                Vector3 p = target.localPosition;
                p.x = v.x;
                target.localPosition = p;
            }, new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.localPosition, v =>
            {
                Vector3 p = target.localPosition;
                p.y = v.y;
                target.localPosition = p;
            }, new Vector3(0, endValue, 0), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Sequence s = new Sequence();
            s.Insert(0, new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, jumpPower, numJumps), null);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t._killed)
                return;
            if (complete && !t._done)
            {
                t.Goto(t.Duration);
                t._done = true;
                if (t._onComplete != null)
                    t._onComplete();
            }
            t._killed = true;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// Returns the tween untouched; DOTween would store the ease and shape the tween's progress
        /// by that curve.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t._delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t._loops = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t._onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Insert(s.Duration, t, null);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Insert(s.Duration, null, callback);
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            s.Insert(atPosition, null, callback);
            return s;
        }
    }
}
