// Stand-in for Unity's player loop: frames, lifecycle calls, coroutines, Time and destroys (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static Action<float> TweenStep;
        public static Action<float> MecStep;
        public static Action ResetHooks;

        internal static readonly List<Component> _all = new List<Component>();
        internal static readonly List<Transform> _roots = new List<Transform>();
        internal static readonly List<Object> _toDestroy = new List<Object>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();

        public static void RunFrame(float dt)
        {
            Time.frameCount++;
            // deltaTime is dt times timeScale with no cap, whereas Unity also clamps it to
            // Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            SceneManagement.SceneManager.RunPending();
            _all.RemoveAll(c => c._destroyed);
            Component[] snap = _all.ToArray();
            foreach (Component c in snap)
            {
                if (c._started || !c._on || c._destroyed)
                    continue;
                c._started = true;
                if (Lifecycle.Call(c, "Start") is IEnumerator e)
                    ((MonoBehaviour)c).StartCoroutine(e);
            }
            foreach (Component c in snap)
            {
                if (c._started && c._on && !c._destroyed)
                    Lifecycle.Call(c, "Update");
            }
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (co._done)
                    continue;
                if (co._owner._destroyed || !co._owner._gameObject.activeInHierarchy)
                    co._done = true;
                else if (co._frame < Time.frameCount && co.Ready())
                    Step(co);
            }
            _coroutines.RemoveAll(co => co._done);
            TweenStep?.Invoke(Time.deltaTime);
            MecStep?.Invoke(Time.deltaTime);
            while (_toDestroy.Count > 0)
            {
                Object[] list = _toDestroy.ToArray();
                _toDestroy.Clear();
                foreach (Object o in list)
                    DestroyNow(o);
            }
            Input._down.Clear();
        }

        // a key of the device goes down: Input.GetKeyDown reads it in the next frame only
        public static void PressKey(KeyCode key)
        {
            Input._down.Add(key);
        }

        // the app goes to the background (or comes back), as a phone tells it
        public static void ApplicationPause(bool pause)
        {
            Send("OnApplicationPause", pause);
        }

        // a device message to every live object (also OnApplicationQuit from Application.Quit)
        internal static void Send(string name, params object[] args)
        {
            foreach (Component c in _all.ToArray())
            {
                if (c._on && !c._destroyed)
                    Lifecycle.Call(c, name, args);
            }
        }

        public static void Reset()
        {
            foreach (Component c in _all)
            {
                c._destroyed = true;
                c._gameObject._destroyed = true;
            }
            _all.Clear();
            _roots.Clear();
            _toDestroy.Clear();
            _coroutines.Clear();
            Lifecycle._suspend = 0;
            Resources.Clear();
            SceneManagement.SceneManager.Clear();
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Time.time = 0f;
            Time.frameCount = 0;
            Input._down.Clear();
            Application.openedUrls.Clear();
            Application.quitRequested = false;
            EventSystems.EventSystem.current = null;
            ResetHooks?.Invoke();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner._gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co._owner = owner;
            co._routine = routine;
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co._frame = Time.frameCount;
            if (!co._routine.MoveNext())
            {
                co._done = true;
                foreach (Coroutine parent in _coroutines.ToArray())
                {
                    if (parent._wait == co && !parent._done && parent._frame < Time.frameCount)
                        Step(parent);
                }
                return;
            }
            object cur = co._routine.Current;
            if (cur is IEnumerator nested)
                cur = co._owner.StartCoroutine(nested);
            if (cur is WaitForSeconds w)
                co._until = Time.time + w._seconds;
            co._wait = cur;
        }

        internal static void StopCoroutines(Component owner)
        {
            foreach (Coroutine co in _coroutines)
            {
                if (ReferenceEquals(co._owner, owner))
                    co._done = true;
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null)
                return;
            if (o is GameObject g)
            {
                Transform t = g.transform;
                (t._parent != null ? t._parent._children : _roots).Remove(t);
                DestroyTree(g);
            }
            else if (o is Component c)
            {
                // Destroying a Transform silently does nothing here; Unity refuses it too, but it
                // logs an error telling you to destroy the GameObject instead.
                if (c is Transform)
                    return;
                Kill(c);
                c._gameObject._components.Remove(c);
            }
            else
            {
                o._destroyed = true;
            }
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Component c in g._components.ToArray())
                Kill(c);
            foreach (Transform t in g.transform._children.ToArray())
                DestroyTree(t._gameObject);
            g._destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c._destroyed)
                return;
            StopCoroutines(c);
            if (c._on)
            {
                c._on = false;
                Lifecycle.Call(c, "OnDisable");
            }
            if (c._awoken)
                Lifecycle.Call(c, "OnDestroy");
            c._destroyed = true;
        }
    }

    internal static class Lifecycle
    {
        internal static int _suspend;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static bool IsStub(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        internal static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        internal static bool Serialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly;
        }

        internal static object Call(Component c, string name, params object[] args)
        {
            Type type = c.GetType();
            if (!_methods.TryGetValue(type, out Dictionary<string, MethodInfo> byName))
                _methods[type] = byName = new Dictionary<string, MethodInfo>();
            if (!byName.TryGetValue(name, out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(Object); t = t.BaseType)
                    m = t.GetMethod(name, Declared, null, Type.GetTypeArray(args), null);
                byName[name] = m;
            }
            return m == null ? null : m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Refresh(GameObject g)
        {
            foreach (Component c in g._components.ToArray())
                RefreshOne(c);
            foreach (Transform t in g.transform._children.ToArray())
                Refresh(t._gameObject);
        }

        internal static void RefreshOne(Component c)
        {
            if (c._destroyed || _suspend > 0)
                return;
            GameObject g = c._gameObject;
            if (!c._awoken && g.IsLive)
            {
                c._awoken = true;
                Call(c, "Awake");
            }
            bool want = !c._destroyed && (!(c is Behaviour b) || b._enabled) && g.IsLive;
            if (want && !c._on)
            {
                c._on = true;
                Call(c, "OnEnable");
            }
            else if (!want && c._on)
            {
                c._on = false;
                if (!g.activeInHierarchy)
                    EngineLoop.StopCoroutines(c);
                Call(c, "OnDisable");
            }
        }

        /// <summary>
        /// Unity leaves a serialized object reference that nothing assigned as null. Here, each
        /// such null field of type GameObject, Transform or a concrete stub Component gets a new
        /// child GameObject named after the field, and other concrete stub Objects get a fresh
        /// instance. Null arrays and Lists become empty ones, as Unity's serializer also makes
        /// them.
        /// </summary>
        internal static void FillFields(Component c)
        {
            for (Type t = c.GetType(); !IsStub(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (!Serialized(f) || f.GetValue(c) != null)
                        continue;
                    Type ft = f.FieldType;
                    object v = null;
                    if (ft == typeof(GameObject))
                        v = Child(c, f.Name);
                    else if (typeof(Transform).IsAssignableFrom(ft))
                        v = Child(c, f.Name).transform;
                    else if (typeof(Component).IsAssignableFrom(ft) && IsStub(ft) && !ft.IsAbstract)
                        v = Child(c, f.Name).AddComponent(ft);
                    else if (typeof(Object).IsAssignableFrom(ft) && IsStub(ft) && !ft.IsAbstract)
                    {
                        Object o = (Object)Activator.CreateInstance(ft, true);
                        o.name = f.Name;
                        v = o;
                    }
                    else if (ft.IsArray)
                        v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (IsList(ft))
                        v = Activator.CreateInstance(ft);
                    if (v != null)
                        f.SetValue(c, v);
                }
            }
        }

        static GameObject Child(Component c, string name)
        {
            GameObject g = new GameObject(name);
            g.transform.SetParent(c.transform, false);
            return g;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal object _wait;
        internal float _until;
        internal int _frame;
        internal bool _done;

        internal bool Ready()
        {
            if (_wait is WaitForSeconds)
                return Time.time >= _until;
            if (_wait is AsyncOperation op)
                return op.isDone;
            if (_wait is Coroutine co)
                return co._done;
            return true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
