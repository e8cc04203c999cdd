// Stand-in for Unity's runtime classes (Time, Random, Input, KeyCode, Application, Debug,
// attributes, yield instructions, UnityAction), written for this project. The host sets the
// input of each frame through Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Always 0.02 however much time passes, unlike Unity, where it is the time the last frame
        /// took.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so every run gives the same numbers until InitState, unlike Unity, which
        /// seeds itself differently each run.
        /// </summary>
        internal static System.Random generator = new System.Random(0);

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>Excludes max, as Unity's integer Range does; max &lt;= min gives min.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }

        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }
    }

    public enum KeyCode
    {
        Space = 32,
        A = 97, D = 100, R = 114, S = 115, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly bool[] buttonDown = new bool[3], buttonUp = new bool[3];

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyDown(string name) { return down.Contains(KeyByName(name)); }
        public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonUp[button]; }

        /// <summary>Unity's key names of letters and "space".</summary>
        static KeyCode KeyByName(string name)
        {
            foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
                if (k.ToString().ToLowerInvariant() == name) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Leaves the game: the frame or host command that calls it is the last.</summary>
        public static void Quit()
        {
            Engine.quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Engine.Print("Warning: " + message);
        }
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type;

        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal System.Collections.IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
}
