// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode (engine: not rebuilt).
// The host feeds the input of the next frame (SetTouches, PressKey); EngineHost.Tick clears it at the end of that frame.
// The mouse follows the first touch, as on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319
    }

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
        private static Vector3 _mouse;

        public static int touchCount { get { return _touches.Length; } }
        public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }
        public static Touch GetTouch(int index) { return _touches[index]; }

        public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }
        public static bool GetKey(KeyCode key) { return _keys.Contains(key); }

        public static Vector3 mousePosition { get { return _mouse; } }
        public static bool GetMouseButtonDown(int button) { return HasPhase(button, TouchPhase.Began); }
        public static bool GetMouseButtonUp(int button) { return HasPhase(button, TouchPhase.Ended) || HasPhase(button, TouchPhase.Canceled); }
        public static bool GetMouseButton(int button) { return button == 0 && _touches.Length > 0 && !GetMouseButtonUp(0); }
        private static bool HasPhase(int button, TouchPhase phase) { return button == 0 && _touches.Length > 0 && _touches[0].phase == phase; }

        // Host side: the touches of the next frame.
        public static void SetTouches(params Touch[] t)
        {
            _touches = t ?? new Touch[0];
            if (_touches.Length > 0) _mouse = new Vector3(_touches[0].position.x, _touches[0].position.y, 0);
        }

        // Host side: GetKeyDown(k) is true during the next frame.
        public static void PressKey(KeyCode k) { _keys.Add(k); }

        internal static void EndFrame() { _touches = new Touch[0]; _keys.Clear(); }

        internal static void Reset() { EndFrame(); _mouse = new Vector3(0, 0, 0); }
    }
}
