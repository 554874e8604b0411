// Stand-in for the Unity engine (UnityEngine): time, input, saved settings, logging and the
// application. The host drives time and input through the frame loop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Time and deltaTime are scaled by timeScale, so they stand still while it is 0.</summary>
    public static class Time
    {
        internal static double now;

        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float time => (float)now;

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = 0;
            deltaTime = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode
    {
        Escape,
        DownArrow,
        UpArrow,
        LeftArrow,
        RightArrow
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>The host presses and releases keys and starts touches; Down, Up and a touch last one
    /// frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static bool touching;

        public static int touchCount => touching ? 1 : 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static Touch GetTouch(int index)
        {
            if (!touching || index != 0)
                throw new ArgumentException("Index out of bounds.");
            return new Touch { phase = TouchPhase.Began };
        }

        public static void PressKey(KeyCode key)
        {
            if (held.Add(key))
                down.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            if (held.Remove(key))
                up.Add(key);
        }

        public static void BeginTouch()
        {
            touching = true;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            touching = false;
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
        }
    }

    /// <summary>Kept in memory for the run; GetInt gives 0 for a missing key.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>Writes to standard error, so a host's own output stays readable.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>Quit is only recorded, for the host to see.</summary>
    public static class Application
    {
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }
}
