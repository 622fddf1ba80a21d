// Stand-in of Unity 4's static helper classes (Application, Time, Debug, Random, Screen,
// SystemInfo, Input, Physics, GUI, GUILayout, Handheld), the enums and the attributes the
// scripts use. The device is an Android phone with a 960x640 screen; time and Random are
// deterministic; GUI draws nothing and reports no clicks.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        internal static int s_targetFrameRate = -1;

        /// <summary>At the end of this frame: every object not kept by DontDestroyOnLoad ends, then the host builds the level.</summary>
        public static void LoadLevel(string name) => Engine.QueueLevelLoad(name, false, null);

        /// <summary>At the end of this frame the host adds the level's objects; nothing ends.</summary>
        public static void LoadLevelAdditive(string name) => Engine.QueueLevelLoad(name, true, null);

        /// <summary>Progress rises over frames to 0.9; with allowSceneActivation the level then loads and isDone is true.</summary>
        public static AsyncOperation LoadLevelAsync(string levelName) => Engine.StartAsyncLoad(levelName);

        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Engine.PersistentDataPath);
                return Engine.PersistentDataPath;
            }
        }

        public static string dataPath
        {
            get
            {
                Directory.CreateDirectory(Engine.DataPath);
                return Engine.DataPath;
            }
        }

        public static int targetFrameRate
        {
            get => s_targetFrameRate;
            set => s_targetFrameRate = value;
        }
    }

    public sealed class Time
    {
        internal static float s_timeScale = 1f;

        /// <summary>A fixed 0.05 s a frame (times timeScale), whatever the machine.</summary>
        public static float deltaTime => Engine.FrameSeconds * s_timeScale;

        public static float timeScale
        {
            get => s_timeScale;
            set => s_timeScale = Math.Max(0f, value);
        }
    }

    /// <summary>Logs into Engine.Logs (errors also into Engine.Errors); echoed only if Engine.EchoLog.</summary>
    public sealed class Debug
    {
        public static void Log(object message) => Engine.AddLog(Engine.LogKind.Log, Text(message));

        public static void LogWarning(object message) => Engine.AddLog(Engine.LogKind.Warning, Text(message));

        public static void LogError(object message) => Engine.AddLog(Engine.LogKind.Error, Text(message));

        static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    /// <summary>Seeded with a fixed number, so runs repeat exactly.</summary>
    public sealed class Random
    {
        const int Seed = 20140101;
        static System.Random s_random = new System.Random(Seed);


        /// <summary>min (inclusive) to max (exclusive); min when max &lt;= min.</summary>
        public static int Range(int min, int max) => max <= min ? min : s_random.Next(min, max);

        /// <summary>min to max, both inclusive.</summary>
        public static float Range(float min, float max) => min + (float)s_random.NextDouble() * (max - min);
    }

    public sealed class Screen
    {
        public static int width => 960;
        public static int height => 640;
    }

    public sealed class SystemInfo
    {
        public static string operatingSystem => "Android OS 4.4.2 / API-19";
    }

    public sealed class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
    }

    public class Physics
    {
        /// <summary>There are no physics shapes: nothing is ever hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            return false;
        }
    }

    /// <summary>Immediate-mode GUI: draws nothing; buttons are never clicked, toggles and grids keep their value.</summary>
    public class GUI
    {
        public static bool Button(Rect position, string text) => false;

        public static bool Toggle(Rect position, bool value, string text) => value;

        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) => selected;
    }

    public sealed class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    public sealed class Handheld
    {
        /// <summary>The movie "plays" and ends at once.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie: " + path);
            return true;
        }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum FilterMode { Point = 0 }

    public enum TextureWrapMode { Clamp = 1 }

    public enum TextureFormat { Alpha8 = 1 }

    public enum WrapMode { Once = 1, Loop = 2 }

    public enum FullScreenMovieControlMode { Hidden = 3 }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>AddComponent first adds the required component if the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_type;

        public RequireComponent(Type requiredComponent) { m_type = requiredComponent; }
    }
}
