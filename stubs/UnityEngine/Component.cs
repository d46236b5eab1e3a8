// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine: not rebuilt).
// EngineHost sends the engine messages (Awake, Start, Update, ...) by name; MonoBehaviour runs coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awake, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>();
        public bool CompareTag(string tag) => go.tag == tag;

        internal virtual bool IsEnabled => true;

        // The object became active: Awake the first time, then OnEnable when enabled.
        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                EngineHost.Send(this, Msg.Awake);
            }
            if (IsEnabled && !destroyed && go.activeInHierarchy) EngineHost.Send(this, Msg.OnEnable);
        }

        // The object became inactive.
        internal void Sleep()
        {
            if (awake && IsEnabled) EngineHost.Send(this, Msg.OnDisable);
            Coroutine.StopAll(this);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        // Switching sends OnEnable/OnDisable while the object is active; coroutines keep running.
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awake && !destroyed && go.activeInHierarchy) EngineHost.Send(this, value ? Msg.OnEnable : Msg.OnDisable);
            }
        }

        public bool isActiveAndEnabled => _enabled && go.activeInHierarchy;
        internal override bool IsEnabled => _enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once up to its first yield. On an inactive object it is refused, as by the engine.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.done = true; }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in EngineHost.coroutines) if (c.owner == this && c.routine == routine) c.done = true;
        }

        // Stops only coroutines started by name; StartCoroutine(string) is not offered, so there are none.
        public void StopCoroutine(string methodName) { }

        // Stops the coroutines running now (the caller too, at its next yield); later ones run.
        public void StopAllCoroutines() => Coroutine.StopAll(this);
    }
}
