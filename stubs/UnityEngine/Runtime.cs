// Stand-in for the Unity engine (its 4.x API), not the engine itself: time, screen, log, prefs kept
// in memory for the run, and the input that the host sets through Input.SetKey and SetMouseButton.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>
        /// The frame's step times timeScale, as it stood when the frame began.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float time
        {
            get { return (float)PlayerLoop.time; }
        }

        /// <summary>
        /// The frame's step whatever timeScale is, for tweens on estimated time.
        /// </summary>
        public static float unscaledDeltaTime
        {
            get { return PlayerLoop.step; }
        }
    }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        private static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            float value;
            return floats.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
        }

        internal static void Clear()
        {
            ints.Clear();
            floats.Clear();
        }
    }

    public enum KeyCode
    {
        Space = 32
    }

    /// <summary>
    /// GetKeyDown and GetKeyUp are true in the frame the key changed.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        private static bool mouse;
        private static bool lastMouse;

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key) && !lastKeys.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !keys.Contains(key) && lastKeys.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouse;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && !mouse && lastMouse;
        }

        /// <summary>
        /// The host's setter: presses or releases a key.
        /// </summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
                keys.Add(key);
            else
                keys.Remove(key);
        }

        /// <summary>
        /// The host's setter: presses or releases the left mouse button.
        /// </summary>
        public static void SetMouseButton(bool pressed)
        {
            mouse = pressed;
        }

        internal static void EndFrame()
        {
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            lastMouse = mouse;
        }

        internal static void Clear()
        {
            keys.Clear();
            lastKeys.Clear();
            mouse = lastMouse = false;
            mousePosition = Vector3.zero;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
