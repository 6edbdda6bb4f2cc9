// Stand-in for the Unity engine: Input (touches and keys), fed by the host one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
        A = 97, D = 100, S = 115, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class Input
    {
        static Touch[] s_Touches = new Touch[0];
        static Touch[] s_NextTouches;
        static readonly HashSet<KeyCode> s_Queued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();

        /// <summary>Stand-in only: the touches of the next frame.</summary>
        public static void SetTouches(params Touch[] touches) { s_NextTouches = touches; }

        /// <summary>Stand-in only: the key goes down in the next frame and up in the one after.</summary>
        public static void PressKey(KeyCode key) { s_Queued.Add(key); }

        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            foreach (var k in s_Held) s_Up.Add(k);
            s_Held.Clear();
            foreach (var k in s_Queued) { s_Down.Add(k); s_Held.Add(k); }
            s_Queued.Clear();
            s_Touches = s_NextTouches ?? new Touch[0];
            s_NextTouches = null;
        }

        internal static void ResetState()
        {
            s_Touches = new Touch[0];
            s_NextTouches = null;
            s_Queued.Clear(); s_Held.Clear(); s_Down.Clear(); s_Up.Clear();
        }

        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static int touchCount { get { return s_Touches.Length; } }

        /// <summary>No mouse is simulated: the pointer stays at the screen's origin.</summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

        /// <summary>
        /// Only "Cancel" (Escape) and "Submit" (Return) are mapped, each to a single key. Any other
        /// name gives KeyCode.None and so false in this stub, unlike Unity, which throws an
        /// ArgumentException for a button that is not set up in the Input Manager.
        /// </summary>
        static KeyCode Button(string name) { return name == "Cancel" ? KeyCode.Escape : name == "Submit" ? KeyCode.Return : KeyCode.None; }
        public static bool GetButtonDown(string buttonName) { return GetKeyDown(Button(buttonName)); }

    }
}
