// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine: not rebuilt).
// EngineHost sends the engine messages (Awake, Start, Update, ...) by name; MonoBehaviour runs coroutines.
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

        public T GetComponent<T>() => go.GetComponent<T>();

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

        // Stops only coroutines started by name; StartCoroutine(string) is not offered, so there are none.
        public void StopCoroutine(string methodName) { }

        // Stops the coroutines running now (the caller too, at its next yield); later ones run.
        public void StopAllCoroutines() => Coroutine.StopAll(this);
    }
}
