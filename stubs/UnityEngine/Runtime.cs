// Stand-in for the Unity engine: Time, Debug, Application, Screen, QualitySettings, SystemInfo and the
// inspector attributes. Nothing is drawn; Debug prints to the console.
using System;

namespace UnityEngine
{
    public static class Time
    {
        static float s_DeltaTime, s_UnscaledDeltaTime, s_Time, s_UnscaledTime;
        static float s_TimeScale = 1f;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Math.Max(0f, value); }
        }

        public static float deltaTime { get { return EngineLoop.InFixedStep ? fixedDeltaTime * s_TimeScale : s_DeltaTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get { return s_Time; } }
        /// <summary>
        /// Here this is the sum of the steps given to BeginFrame, not the wall-clock time that
        /// Unity reports.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float step)
        {
            s_UnscaledDeltaTime = step;
            s_DeltaTime = step * s_TimeScale;
            s_Time += s_DeltaTime;
            s_UnscaledTime += step;
            frameCount++;
        }

        internal static void ResetClock()
        {
            s_DeltaTime = s_UnscaledDeltaTime = s_Time = s_UnscaledTime = 0f;
            s_TimeScale = 1f;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        /// <summary>Stand-in only: where the console output goes (the host's standard output).</summary>
        public static Action<string> Output = Console.WriteLine;

        public static void Log(object message) { Output(message?.ToString() ?? "Null"); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Output("Warning: " + (message?.ToString() ?? "Null")); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Output("Error: " + (message?.ToString() ?? "Null")); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Output("Exception: " + exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        /// <summary>
        /// The draw calls do nothing here; Unity draws these lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("PRIRILIX_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PririLix");
                return path;
            }
        }

        /// <summary>
        /// The version is fixed and isPlaying is always true here; Unity reads the version from the
        /// player settings, and isPlaying is false in the editor outside play mode.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static bool isPlaying { get { return true; } }

        public static void Quit() { EngineLoop.Quit(); }
    }

    public static class Screen
    {
        /// <summary>
        /// These start at 1280 by 720 and can be set here; in Unity they are read-only and give the
        /// window's size.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class QualitySettings
    {
        static int s_Level = 2;

        /// <summary>
        /// The three level names are fixed here; Unity takes them from the project's quality
        /// settings.
        /// </summary>
        public static string[] names { get { return new[] { "Low", "Medium", "High" }; } }

        public static int GetQualityLevel() { return s_Level; }

        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = Mathf.Clamp(index, 0, names.Length - 1); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is the memory the .NET garbage collector reports as available, which can be less
        /// than the machine's RAM that Unity reports.
        /// </summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        {
            m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3;
        }
    }
}
