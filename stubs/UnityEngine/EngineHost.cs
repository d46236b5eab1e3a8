// Stand-in for Unity's player loop (engine: not rebuilt). Not engine API: the host-only control surface with
// which the example and the tests run frames, clear the scene, and send the app's pause and focus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // The engine messages, found by name on the component's class (private or public). Reset is never sent.
    internal enum Msg { Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationFocus }

    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        // Components with a Start, Update or LateUpdate, in the order they were added.
        internal static readonly List<Component> scripts = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        // True inside Tick; between frames, a yield counts as made in the previous frame.
        internal static bool ticking;
        static readonly Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]>();

        // Set by Application.Quit.
        public static bool QuitRequested { get; set; }
        // What Application.systemLanguage reports.
        public static SystemLanguage Language { get; set; } = SystemLanguage.English;

        // The live GameObjects in creation order.
        public static IEnumerable<GameObject> AllObjects
        {
            get { for (int i = 0; i < objects.Count; i++) if (!objects[i].destroyed) yield return objects[i]; }
        }

        // One frame: Start (new behaviours), Update, coroutines, LateUpdate, tweens, destroys; then the frame's input is cleared.
        public static void Tick(float deltaTime)
        {
            ticking = true;
            Time.Advance(deltaTime);
            var snapshot = scripts.ToArray();
            foreach (var c in snapshot)
                if (!c.started && Runs(c)) { c.started = true; Send(c, Msg.Start); }
            foreach (var c in snapshot) if (c.started && Runs(c)) Send(c, Msg.Update);
            Coroutine.ResumeAll();
            foreach (var c in snapshot) if (c.started && Runs(c)) Send(c, Msg.LateUpdate);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            DestroyPending();
            Time.frameCount++;
            Input.EndFrame();
            ticking = false;
        }

        // Frames of `step` seconds covering `seconds` (the last one may be shorter).
        public static void Run(float seconds, float step = 1f / 30f)
        {
            for (double left = seconds; left > 1e-6; left -= step) Tick((float)Math.Min(step, left));
        }

        // A new, empty scene: every object goes at once without messages; time, input and tweens restart.
        public static void Clear()
        {
            foreach (var g in objects)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.Clear();
            scripts.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Time.Reset();
            Input.EndFrame();
            DG.Tweening.DOTween.Reset();
            QuitRequested = false;
        }

        public static void SendApplicationPause(bool paused) => SendToActive(Msg.OnApplicationPause, paused);
        public static void SendApplicationFocus(bool focused) => SendToActive(Msg.OnApplicationFocus, focused);

        static void SendToActive(Msg msg, bool value)
        {
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var c in g.components.ToArray()) if (c.awake && !c.destroyed) Send(c, msg, value);
        }

        static bool Runs(Component c) => !c.destroyed && c.IsEnabled && c.go.activeInHierarchy;

        internal static void Register(Component c)
        {
            var m = Methods(c.GetType());
            if (m[(int)Msg.Start] != null || m[(int)Msg.Update] != null || m[(int)Msg.LateUpdate] != null) scripts.Add(c);
        }

        static MethodInfo[] Methods(Type type)
        {
            if (messages.TryGetValue(type, out var found)) return found;
            var m = new MethodInfo[Enum.GetValues(typeof(Msg)).Length];
            for (int i = 0; i < m.Length; i++)
            {
                var args = i >= (int)Msg.OnApplicationPause ? new[] { typeof(bool) } : Type.EmptyTypes;
                for (var t = type; m[i] == null && t != typeof(Component) && t != null; t = t.BaseType)
                    m[i] = t.GetMethod(((Msg)i).ToString(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
            }
            return messages[type] = m;
        }

        // An exception in a message is printed and the frame goes on. A Start returning IEnumerator runs as a coroutine.
        internal static void Send(Component c, Msg msg, object arg = null)
        {
            var m = Methods(c.GetType())[(int)msg];
            if (m == null) return;
            try
            {
                if (m.Invoke(c, arg == null ? null : new[] { arg }) is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // End of frame: OnDisable and OnDestroy, then the objects are gone (== null).
        static void DestroyPending()
        {
            if (pendingDestroy.Count == 0) return;
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
            scripts.RemoveAll(c => c.destroyed);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                bool active = g.activeInHierarchy;
                foreach (var c in g.components.ToArray()) TearDown(c, active);
                foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                g.transform._parent?.children.Remove(g.transform);
                g.destroyed = true;
            }
            else if (o is Component c)
            {
                if (c is Transform) return;
                TearDown(c, c.go.activeInHierarchy);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void TearDown(Component c, bool active)
        {
            if (active && c.awake && c.IsEnabled) Send(c, Msg.OnDisable);
            if (c.awake) Send(c, Msg.OnDestroy);
            Coroutine.StopAll(c);
            c.destroyed = true;
        }
    }
}
