// Stand-in for Unity's UnityEngine.Events: UnityAction and UnityEvent (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal readonly List<Delegate> _calls = new List<Delegate>();

        /// <summary>
        /// Clears every listener; Unity's version removes only listeners added from script and
        /// keeps persistent ones.
        /// </summary>
        public void RemoveAllListeners()
        {
            _calls.Clear();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            _calls.Add(call);
        }

        public void Invoke()
        {
            foreach (Delegate d in _calls.ToArray())
                ((UnityAction)d)();
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            _calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in _calls.ToArray())
                ((UnityAction<T0>)d)(arg0);
        }
    }
}
