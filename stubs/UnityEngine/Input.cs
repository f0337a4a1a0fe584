// Stand-in for the Unity engine (UnityEngine): Input and KeyCode, fed by the typed input ("key KEY", clicks).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKey(string name) => TryParseKey(name, out var k) && GetKey(k);
        public static bool GetKeyDown(string name) => TryParseKey(name, out var k) && GetKeyDown(k);
        public static bool GetKeyUp(string name) => TryParseKey(name, out var k) && GetKeyUp(k);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        /// <summary>KeyCode names ("Escape") and Unity's key strings ("escape", "left shift", "1", "enter").</summary>
        internal static bool TryParseKey(string name, out KeyCode key)
        {
            key = KeyCode.None;
            if (string.IsNullOrEmpty(name)) return false;
            var n = name.Replace(" ", "");
            if (n.Length == 1 && char.IsDigit(n[0])) n = "Alpha" + n;
            if (n.Equals("enter", StringComparison.OrdinalIgnoreCase)) n = "KeypadEnter";
            if (n.StartsWith("[") && n.EndsWith("]") && n.Length == 3) n = "Keypad" + n[1];
            foreach (var suffix in new[] { "", "Arrow" })
                if (Enum.TryParse(n + suffix, true, out key) && !int.TryParse(n, out _)) return true;
            return false;
        }

        /// <summary>A key tap: down (and held) during the next frame, up the frame after.</summary>
        internal static void Press(KeyCode key) => pending.Add(key);
        internal static void PressMouse(int button) => pending.Add(KeyCode.Mouse0 + button);

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pending);
            pending.Clear();
        }

        internal static void EndFrame()
        {
            up.Clear();
            up.UnionWith(down);
        }

        internal static void Clear()
        {
            pending.Clear(); down.Clear(); up.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
