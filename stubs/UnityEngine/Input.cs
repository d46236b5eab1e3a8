// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode (engine: not rebuilt).
// The host feeds the input of the next frame (SetTouches, PressKey); EngineHost.Tick clears it at the end of that frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Touch[] _touches = new Touch[0];
        private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

        public static int touchCount { get { return _touches.Length; } }
        public static Touch GetTouch(int index) { return _touches[index]; }

        public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }

        // Host side: the touches of the next frame.
        public static void SetTouches(params Touch[] t) { _touches = t ?? new Touch[0]; }

        // Host side: GetKeyDown(k) is true during the next frame.
        public static void PressKey(KeyCode k) { _keys.Add(k); }

        internal static void EndFrame() { _touches = new Touch[0]; _keys.Clear(); }
    }
}
