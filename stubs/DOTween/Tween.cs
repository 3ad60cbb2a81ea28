// Stand-in for DOTween's tween types (DG.Tweening.Tween, Tweener, Sequence; eases are accepted, motion is linear).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Lists only six eases, a small part of DOTween's Ease enum, so code naming any other ease
    /// won't compile against this stub.
    /// </summary>
    public enum Ease { Linear = 0, InBack = 1, OutBack = 2, InOutBack = 3, InFlash = 4, OutFlash = 5 }

    public abstract class Tween
    {
        internal float _delay;
        internal float _elapsed;
        internal int _loops = 1;
        internal int _loopsDone;
        internal bool _done;
        internal bool _killed;
        internal TweenCallback _onComplete;

        internal abstract float Duration { get; }
        internal abstract void Goto(float t);
        internal abstract void Rewind();
        internal abstract bool TargetDestroyed();

        internal void Advance(float pos)
        {
            if (_done || _killed || pos < 0)
                return;
            float d = Duration;
            if (d <= 0 || (_loops >= 0 && pos >= d * _loops))
            {
                while (d > 0 && _loopsDone < _loops - 1 && !_killed)
                    NextLoop(d);
                Goto(d);
                _done = true;
                if (!_killed && _onComplete != null)
                    _onComplete();
                return;
            }
            int loop = (int)(pos / d);
            while (_loopsDone < loop && !_killed)
                NextLoop(d);
            if (!_killed)
                Goto(pos - loop * d);
        }

        void NextLoop(float d)
        {
            Goto(d);
            Rewind();
            _loopsDone++;
        }
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object _target;
        readonly Func<Vector3> _get;
        readonly Action<Vector3> _set;
        readonly Vector3 _to;
        readonly float _duration;
        readonly float _jumpPower;
        readonly int _jumps;
        bool _started;
        Vector3 _from;

        internal Tweener(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration, float jumpPower = 0, int jumps = 0)
        {
            _target = target;
            _get = get;
            _set = set;
            _to = to;
            _duration = duration;
            _jumpPower = jumpPower;
            _jumps = jumps;
            DOTween.Add(this);
        }

        internal override float Duration { get { return _duration; } }

        internal override bool TargetDestroyed()
        {
            return (object)_target != null && _target == null;
        }

        internal override void Rewind()
        {
            if (_started)
                Goto(0);
        }

        internal override void Goto(float t)
        {
            if (TargetDestroyed())
                return;
            if (!_started)
            {
                _from = _get();
                _started = true;
            }
            float k = _duration > 0 ? Math.Min(t / _duration, 1f) : 1f;
            Vector3 v = new Vector3(_from.x + (_to.x - _from.x) * k, _from.y + (_to.y - _from.y) * k, _from.z + (_to.z - _from.z) * k);
            if (_jumps > 0 && k < 1f)
            {
                float f = k * _jumps - (int)(k * _jumps);
                v.y += _jumpPower * 4f * f * (1f - f);
            }
            _set(v);
        }
    }

    public class Sequence : Tween
    {
        class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Item> _items = new List<Item>();
        float _duration;
        float _pos = -1f;

        internal Sequence()
        {
            DOTween.Add(this);
        }

        internal override float Duration { get { return _duration; } }

        internal void Insert(float at, Tween tween, TweenCallback callback)
        {
            float end = at;
            if (tween != null)
            {
                DOTween.Remove(tween);
                at += tween._delay;
                tween._delay = 0;
                if (tween._loops < 0)
                    tween._loops = 1;
                end = at + tween.Duration * tween._loops;
            }
            _items.Add(new Item { at = at, tween = tween, callback = callback });
            if (end > _duration)
                _duration = end;
        }

        internal override bool TargetDestroyed()
        {
            foreach (Item item in _items)
            {
                if (item.tween != null && item.tween.TargetDestroyed())
                    return true;
            }
            return false;
        }

        internal override void Goto(float t)
        {
            foreach (Item item in _items)
            {
                if (_killed)
                    return;
                if (item.tween != null)
                    item.tween.Advance(t - item.at);
                else if (item.at > _pos && item.at <= t)
                    item.callback();
            }
            _pos = t;
        }

        internal override void Rewind()
        {
            _pos = -1f;
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                Tween tween = _items[i].tween;
                if (tween != null)
                {
                    tween._done = false;
                    tween._loopsDone = 0;
                    tween.Rewind();
                }
            }
        }
    }
}
