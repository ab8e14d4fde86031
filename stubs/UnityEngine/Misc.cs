// Stand-in for the Unity engine (UnityEngine): Application, Screen, Input, Time, Random, Debug and small enums. Not Unity's code.
using System;
using System.IO;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public sealed class SleepTimeout
    {
        public const int SystemSetting = -2;
    }

    public static class Application
    {
        private static string Beside(string folder, bool create)
        {
            string path = Path.Combine(AppContext.BaseDirectory, folder).Replace('\\', '/');
            if (create && !Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        public static bool runInBackground { get; set; }

        public static int targetFrameRate { get; set; } = -1;

        public static bool isPlaying
        {
            // Always true here, even when no game is running; in Unity it is false in the Editor
            // until Play mode starts.
            get { return true; }
        }

        /// <summary>The StreamingAssets folder beside the program.</summary>
        public static string streamingAssetsPath
        {
            get { return Beside("StreamingAssets", false); }
        }

        /// <summary>The PersistentData folder beside the program (created on first use).</summary>
        public static string persistentDataPath
        {
            get { return Beside("PersistentData", true); }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 640 by 960 and never changes here, whereas Unity reports the size
        /// of the actual screen or window.
        /// </summary>
        private static int s_width = 640;
        private static int s_height = 960;

        public static int width
        {
            get { return s_width; }
        }

        public static int height
        {
            get { return s_height; }
        }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    /// <summary>No input device: nothing is pressed, the mouse stays at zero.</summary>
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }

    public static class Time
    {
        internal static float s_time;
        internal static float s_deltaTime;
        internal static float s_fixedTime;
        internal static int s_frameCount;
        internal static bool s_inFixedStep;

        /// <summary>Game time at the start of this frame (the fixed-step time inside FixedUpdate).</summary>
        public static float time
        {
            get { return s_inFixedStep ? s_fixedTime : s_time; }
        }

        /// <summary>Seconds since the last frame (fixedDeltaTime inside FixedUpdate).</summary>
        public static float deltaTime
        {
            get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static int frameCount
        {
            get { return s_frameCount; }
        }

        public static float realtimeSinceStartup
        {
            get { return Player.RealTime; }
        }

        internal static void BeginFrame(float unscaledDelta)
        {
            s_frameCount++;
            // The delta is used as passed in, with no time scale applied, so game time always runs
            // at the rate of the frames it is given; in Unity, Time.deltaTime and Time.time are
            // scaled by Time.timeScale.
            s_deltaTime = unscaledDelta;
            s_time += s_deltaTime;
        }

        internal static void ResetTime()
        {
            s_time = 0f;
            s_deltaTime = 0f;
            s_fixedTime = 0f;
            s_frameCount = 0;
            s_inFixedStep = false;
        }
    }

    public static class Random
    {
        private static System.Random s_random = new System.Random();

        /// <summary>An int in [min, max) (min when max &lt;= min).</summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return s_random.Next(min, max);
        }
    }

    /// <summary>Writes each message as one line: Log to stdout, LogWarning to stdout with "Warning: ", errors to stderr with "Error: ".</summary>
    public static class Debug
    {
        private static string Text(object message)
        {
            if (message == null)
            {
                return "Null";
            }
            return message.ToString();
        }

        private static void Out(string line)
        {
            Console.Out.WriteLine(line);
        }

        private static void Err(string line)
        {
            Console.Error.WriteLine(line);
        }

        public static void Log(object message)
        {
            Out(Text(message));
        }

        public static void LogFormat(string format, params object[] args)
        {
            Out(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Out("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Err("Error: " + Text(message));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Err("Error: " + string.Format(format, args));
        }

        /// <summary>The exception's type and message, then where it was thrown, on one line.</summary>
        public static void LogException(Exception exception)
        {
            LogException(exception, null);
        }

        /// <summary>
        /// The context is ignored here; in Unity it names the object the Editor highlights when the
        /// logged entry is selected.
        /// </summary>
        public static void LogException(Exception exception, Object context)
        {
            if (exception == null)
            {
                Err("Exception: Null");
                return;
            }
            string where = "";
            string trace = exception.StackTrace;
            if (!string.IsNullOrEmpty(trace))
            {
                // The script's own frames, up to where the engine called it.
                string[] frames = trace.Replace("\r", "").Split('\n');
                int shown = 0;
                // At most three frames are kept, and the trace is cut at the first reflection,
                // InvokeStub_ or UnityEngine frame after the first line, while Unity logs the
                // whole stack trace.
                for (int i = 0; i < frames.Length && shown < 3; i++)
                {
                    string f = frames[i].Trim();
                    if (i > 0 && (f.StartsWith("at System.Reflection.", StringComparison.Ordinal) || f.StartsWith("at InvokeStub_", StringComparison.Ordinal) || f.StartsWith("at UnityEngine.", StringComparison.Ordinal)))
                    {
                        break;
                    }
                    where += " | " + f;
                    shown++;
                }
            }
            Err(exception.GetType().Name + ": " + exception.Message.Replace("\r", "").Replace("\n", " ") + where);
        }
    }
}
