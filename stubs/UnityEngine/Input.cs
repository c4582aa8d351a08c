// A plain stand-in for the Unity engine (see README): the keys and mouse, set by the host before each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { A, D, E, S, W, Space, LeftShift, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        /// <summary>In screen pixels.</summary>
        public static Vector3 mousePosition;
        public static bool mouseHeld;

        /// <summary>Unity's key names: "e", "1", "space", "left shift", "up", ...</summary>
        public static void Press(string key) { if (held.Add(key)) down.Add(key); }
        public static void Release(string key) { if (held.Remove(key)) up.Add(key); }

        internal static void NextFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); NextFrame(); mouseHeld = false; mousePosition = Vector3.zero; }

        static string Name(KeyCode k) => k == KeyCode.LeftShift ? "left shift" : k.ToString().Replace("Arrow", "").ToLowerInvariant();

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(Name(key));
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
        public static bool GetKeyUp(string name) => up.Contains(name);
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(Name(key));
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        /// <summary>-1, 0 or 1: "Horizontal" from a/d and the arrows, "Vertical" from s/w and the arrows.</summary>
        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis("d", "right") - Axis("a", "left")
            : Axis("w", "up") - Axis("s", "down");

        static float Axis(string key, string arrow) => held.Contains(key) || held.Contains(arrow) ? 1 : 0;
    }
}
