// Stand-in for Unity's GameObject (engine: not rebuilt): a named holder of components in the scene.
// AddComponent and SetActive send Awake/OnEnable/OnDisable at once, as the engine does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public Transform transform { get; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
            components.Add(transform);
            EngineHost.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform._parent == null || transform._parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy == was) return;
            if (value) Activate(); else Deactivate();
        }

        // This object and its self-active children became active: Awake (first time), then OnEnable.
        internal void Activate()
        {
            foreach (var c in components.ToArray())
            {
                if (!activeInHierarchy) return;
                if (!c.destroyed) c.Wake();
            }
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.Activate();
        }

        // OnDisable, and the coroutines stop.
        internal void Deactivate()
        {
            foreach (var c in components.ToArray()) c.Sleep();
            foreach (var child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.Deactivate();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in r.types) if (GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            EngineHost.Register(c);
            if (activeInHierarchy) c.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components) if (c is T t) found.Add(t);
            return found.ToArray();
        }

        // This object, then its children depth-first, active or not.
        public T GetComponentInChildren<T>()
        {
            // Unity's GetComponentInChildren without arguments returns only components on active
            // objects, while this one also returns them from inactive ones.
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (var child in transform.children)
            {
                t = child.gameObject.GetComponentInChildren<T>();
                if (t != null) return t;
            }
            return default;
        }
    }
}
