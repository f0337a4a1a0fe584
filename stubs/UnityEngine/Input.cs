// Stand-in for the Unity engine (UnityEngine): Input and KeyCode, fed by the typed input ("key KEY", clicks).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(string name) => TryParseKey(name, out var k) && down.Contains(k);

        /// <summary>KeyCode names ("Escape") and Unity's key strings ("escape").</summary>
        internal static bool TryParseKey(string name, out KeyCode key)
        {
            key = KeyCode.None;
            if (string.IsNullOrEmpty(name)) return false;
            return Enum.TryParse(name, true, out key) && !int.TryParse(name, out _);
        }

        /// <summary>A key tap: down (and held) during the next frame.</summary>
        internal static void Press(KeyCode key) => pending.Add(key);

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pending);
            pending.Clear();
        }

        internal static void Clear()
        {
            pending.Clear(); down.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
