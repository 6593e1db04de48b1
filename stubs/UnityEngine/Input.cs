// Stand-in for Unity's Input: keys, mouse, axes and buttons as the host (StandIn.Engine's input
// setters) gives them for the frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<int> mouseDown = new HashSet<int>(), mouseHeld = new HashSet<int>(), mouseUp = new HashSet<int>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>(), buttonsHeld = new HashSet<string>(), buttonsUp = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Vector3 mousePositionField;

        internal static void Clear(bool all)
        {
            keysDown.Clear(); keysUp.Clear(); mouseDown.Clear(); mouseUp.Clear(); buttonsDown.Clear(); buttonsUp.Clear();
            if (!all) return;
            keysHeld.Clear(); mouseHeld.Clear(); buttonsHeld.Clear(); axes.Clear(); mousePositionField = Vector3.zero;
        }

        public static Vector3 mousePosition { get { return mousePositionField; } }
        public static bool anyKey { get { return keysHeld.Count > 0 || mouseHeld.Count > 0; } }
        public static bool anyKeyDown { get { return keysDown.Count > 0 || mouseDown.Count > 0; } }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetKey(string name) { return GetKey(KeyFor(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyFor(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyFor(name)); }
        static KeyCode KeyFor(string name)
        {
            // Single characters and KeyCode member names (spaces dropped, any case) resolve here;
            // other names Unity accepts, such as "up", make Enum.Parse throw.
            return name.Length == 1 ? (KeyCode)char.ToLowerInvariant(name[0]) : (KeyCode)System.Enum.Parse(typeof(KeyCode), name.Replace(" ", ""), true);
        }
        public static bool GetMouseButton(int button) { return mouseHeld.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }
        public static bool GetButton(string name) { return buttonsHeld.Contains(name); }
        public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
        public static bool GetButtonUp(string name) { return buttonsUp.Contains(name); }
        /// <summary>
        /// An axis the host never set reads 0 here, while Unity throws an ArgumentException for an
        /// axis not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        public static float GetAxisRaw(string name) { return Mathf.Round(GetAxis(name)); }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl,
        Mouse0 = 323, Mouse1, Mouse2
    }
}
