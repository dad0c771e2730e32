// Stands in for the Unity engine, which can't run here: the keyboard and mouse, the cursor and the
// console. A host presses keys and moves axes with SetKey and SetAxis, as a device would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None, Space, E, I, LeftShift }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        // "Horizontal", "Vertical", "Mouse X" and "Mouse Y"; 0 while a host has set nothing.
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        // As the engine's default input settings, the button "Jump" is the space key.
        public static bool GetButton(string buttonName) => buttonName == "Jump" && GetKey(KeyCode.Space);

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void Clear() { held.Clear(); down.Clear(); axes.Clear(); }
    }

    public enum CursorLockMode { None, Locked }
    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
        // The icon that the pointer shows; null for the system's arrow.
        public static Texture2D texture { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        // There is no scene view to draw in.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
