// Stand-in for Unity's UnityEngine.GameObject (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isAsset;
        internal bool _dontDestroy;
        readonly RectTransform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool root)
        {
            _name = name;
            // Every object gets a RectTransform here, while in Unity a new GameObject gets a plain
            // Transform.
            _transform = new RectTransform();
            Attach(_transform);
            if (root)
                EngineLoop._roots.Add(_transform);
        }

        internal void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
            EngineLoop._all.Add(c);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t._parent)
                {
                    if (!t._gameObject._activeSelf)
                        return false;
                }
                return true;
            }
        }

        internal bool IsLive
        {
            get
            {
                Transform t = _transform;
                while (t._parent != null)
                    t = t._parent;
                return !t._gameObject._isAsset && activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            Lifecycle.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in _components)
            {
                if (c is T t && !c._destroyed)
                    return t;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            c.OnCreated();
            if (!Lifecycle.IsStub(type))
                Lifecycle.FillFields(c);
            Lifecycle.RefreshOne(c);
            return c;
        }
    }
}
