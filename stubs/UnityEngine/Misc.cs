// Stand-in for UnityEngine's Time, Input, Screen, Random, Debug, Application and their enums (state set by the Host).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Engine globals here change only as the host drives them: Time advances per BeginFrame, and
    /// Input latches mouse and keys between BeginFrame and EndFrame, where Unity updates both
    /// itself each frame.
    /// </summary>
    public static class Time
    {
        internal static float s_Time, s_DeltaTime, s_Unscaled, s_Realtime;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;
        public static float time => s_Time;
        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledDeltaTime => s_Unscaled;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup => s_Realtime;
        public static int frameCount => s_FrameCount;

        internal static void BeginFrame(float dt)
        {
            s_FrameCount++;
            s_Unscaled = dt;
            s_DeltaTime = dt * timeScale;
            s_Time += s_DeltaTime;
            s_Realtime += dt;
        }

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_Unscaled = s_Realtime = 0f;
            s_FrameCount = 0;
            s_InFixedStep = false;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static bool s_Held, s_PendingHeld, s_Down, s_Up;
        static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>(), s_KeysDown = new HashSet<KeyCode>(),
            s_KeysUp = new HashSet<KeyCode>(), s_KeysUpNext = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is ever reported here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && s_Held;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_Up;
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
        public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_KeysUp.Contains(key);

        internal static void SetMouse(bool held, Vector3 position) { s_PendingHeld = held; mousePosition = position; }
        internal static void PressKey(KeyCode key) => s_PendingKeys.Add(key);

        internal static void BeginFrame()
        {
            s_Down = s_PendingHeld && !s_Held;
            s_Up = !s_PendingHeld && s_Held;
            s_Held = s_PendingHeld;
            s_KeysDown.UnionWith(s_PendingKeys);
            s_PendingKeys.Clear();
            s_KeysUp.UnionWith(s_KeysUpNext);
            s_KeysUpNext.Clear();
        }

        internal static void EndFrame()
        {
            s_Down = s_Up = false;
            s_KeysUpNext.UnionWith(s_KeysDown);
            s_KeysDown.Clear();
            s_KeysUp.Clear();
        }

        internal static void Reset()
        {
            s_Held = s_PendingHeld = s_Down = s_Up = false;
            mousePosition = Vector3.zero;
            s_PendingKeys.Clear(); s_KeysDown.Clear(); s_KeysUp.Clear(); s_KeysUpNext.Clear();
        }
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32 }

    public static class Screen
    {
        public static int width { get; internal set; } = 640;
        public static int height { get; internal set; } = 1136;
    }

    public static class Random
    {
        /// <summary>
        /// Fixed seed 0 repeats the same numbers on each run unless Seed is called; Unity seeds
        /// itself anew each run.
        /// </summary>
        static System.Random s_Random = new System.Random(0);
        internal static void Seed(int seed) => s_Random = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : s_Random.Next(min, max);
        public static float Range(float min, float max) => min + (float)s_Random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Unknown = 42 }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class Application
    {
        /// <summary>
        /// Always Android here; Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Japanese;
        public static string loadedLevelName => "Main";
        /// <summary>
        /// Only prints here; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void LoadLevelAdditive(string name) => Console.WriteLine("LoadLevelAdditive " + name);
    }
}
