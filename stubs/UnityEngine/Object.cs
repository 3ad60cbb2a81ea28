// Stand-in for Unity's UnityEngine.Object, its asset types and inspector attributes (engine not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal string _name;
        internal bool _destroyed;

        public string name
        {
            get { Component c = this as Component; return c != null && c._gameObject != null ? c._gameObject._name : _name ?? ""; }
            set { Component c = this as Component; if (c != null && c._gameObject != null) c._gameObject._name = value; else _name = value; }
        }

        public override string ToString()
        {
            return _destroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && _destroyed;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
                EngineLoop._toDestroy.Add(obj);
        }

        /// <summary>
        /// Marks the owning object even when it has a parent; Unity applies this only to root
        /// objects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?._gameObject;
            if (g != null)
                g._dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Component c in EngineLoop._all)
            {
                if (!c._destroyed && c is T t && c._gameObject.IsLive)
                    return t;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?._gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            if (src == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            List<Component> pairs = new List<Component>();
            GameObject root = CloneTree(src, map, pairs);
            root.name = src.name + "(Clone)";
            for (int i = 0; i < pairs.Count; i += 2)
                CopyFields(pairs[i], pairs[i + 1], map);
            EngineLoop._roots.Add(root.transform);
            Lifecycle.Refresh(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> pairs)
        {
            GameObject g = new GameObject(src._name, false);
            g._activeSelf = src._activeSelf;
            RectTransform st = (RectTransform)src.transform, gt = (RectTransform)g.transform;
            // Only local position, scale and sizeDelta carry over to the clone; Unity copies the
            // whole transform, rotation and anchors included.
            gt._localPosition = st._localPosition;
            gt._localScale = st._localScale;
            gt.sizeDelta = st.sizeDelta;
            map[src] = g;
            map[st] = gt;
            foreach (Component c in src._components)
            {
                if (c is Transform)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                if (c is Behaviour b)
                    ((Behaviour)n)._enabled = b._enabled;
                map[c] = n;
                pairs.Add(c);
                pairs.Add(n);
            }
            foreach (Transform t in st._children)
            {
                GameObject child = CloneTree(t._gameObject, map, pairs);
                child.transform._parent = gt;
                gt._children.Add(child.transform);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool stub = Lifecycle.IsStub(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!stub && (!Lifecycle.Serialized(f) || !UnitySerializable(f.FieldType)))
                        continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static bool UnitySerializable(Type t)
        {
            if (t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t) || Lifecycle.IsList(t))
                return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType || t.Assembly == typeof(object).Assembly)
                return false;
            return typeof(Events.UnityEventBase).IsAssignableFrom(t) || t.IsSerializable;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o)
                return map.TryGetValue(o, out Object m) ? m : o;
            // A copied event is a fresh empty one, so none of its listeners survive; Unity keeps
            // the listeners set in the inspector.
            if (v is Events.UnityEventBase)
                return Activator.CreateInstance(v.GetType());
            if (v is Array a)
            {
                Array b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++)
                    b.SetValue(CopyValue(b.GetValue(i), map), i);
                return b;
            }
            if (v != null && Lifecycle.IsList(v.GetType()))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v)
                    n.Add(CopyValue(e, map));
                return n;
            }
            if (v != null && !(v is Delegate) && v.GetType().IsClass && v.GetType().IsSerializable && v.GetType().Assembly != typeof(object).Assembly)
            {
                object c = RuntimeHelpers.GetUninitializedObject(v.GetType());
                foreach (FieldInfo f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(c, CopyValue(f.GetValue(v), map));
                return c;
            }
            return v;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
        private Sprite()
        {
        }
    }

    public class Material : Object
    {
    }

    public class TextAsset : Object
    {
        internal string _text = "";

        public TextAsset()
        {
        }

        public TextAsset(string text)
        {
            _text = text;
        }

        public string text
        {
            get { return _text; }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
