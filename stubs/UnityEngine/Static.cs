// Stand-in for Unity's static services: Time, Input, PlayerPrefs (kept in memory), Application,
// Debug, and the inspector attributes that the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double sTime;
        static float sTimeScale = 1f;

        public static float time { get { return (float)sTime; } }
        public static float deltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get { return sTimeScale; } set { sTimeScale = value; } }

        internal static void Advance(float dt)
        {
            deltaTime = dt * sTimeScale;
            // Unity smooths this over recent frames; here it always equals deltaTime.
            smoothDeltaTime = deltaTime;
            sTime += deltaTime;
            // Unity reads the real clock; here it is the sum of the unscaled steps.
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            sTime = 0;
            sTimeScale = 1f;
            deltaTime = smoothDeltaTime = realtimeSinceStartup = 0f;
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>Input of the current frame, set by the start or a test before the frame runs.</summary>
    public static class Input
    {
        internal static bool sMouseDown, sMouseHeld, sMouseUp;
        internal static Vector3 sMousePosition;
        internal static readonly HashSet<KeyCode> sKeysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return sMousePosition; } }
        /// <summary>
        /// Only button 0 is ever reported; Unity also reports the right and middle buttons for 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && sMouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && sMouseUp; }
        public static bool GetKeyUp(KeyCode key) { return sKeysUp.Contains(key); }

        internal static void Clear()
        {
            sMouseDown = sMouseUp = false;
            sKeysUp.Clear();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return sValues.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { sValues[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return sValues.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { sValues[key] = value; }
        public static bool HasKey(string key) { return sValues.ContainsKey(key); }
        public static void DeleteAll() { sValues.Clear(); }
    }

    public static class Application
    {
        /// <summary>Replaces the scene with the registered scene at the end of the frame.</summary>
        public static void LoadLevel(int index) { Runtime.RequestLoad(index); }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        /// <summary>
        /// Only sets a flag for the host to read; Unity's Quit ends the player.
        /// </summary>
        public static void Quit() { Runtime.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            if (Runtime.LogToConsole) Console.Error.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}
