// Stand-in for the Unity engine (UnityEngine): Application, Screen, Input, Time, Random, Debug, LayerMask and small enums. Not Unity's code.
using System;
using System.IO;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException()
        {
        }

        public UnityException(string message) : base(message)
        {
        }

        public UnityException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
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
            get { return true; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>The Data folder beside the program.</summary>
        public static string dataPath
        {
            get { return Beside("Data", false); }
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

        /// <summary>The TemporaryCache folder beside the program (created on first use).</summary>
        public static string temporaryCachePath
        {
            get { return Beside("TemporaryCache", true); }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static string unityVersion
        {
            get { return "5.6.0f1"; }
        }

        public static string productName
        {
            get { return "Game"; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        /// <summary>Sends OnApplicationQuit to every scene script; the host decides when to stop running frames.</summary>
        public static void Quit()
        {
            MonoBehaviour[] all = Player.s_behaviours.ToArray();
            for (int i = 0; i < all.Length; i++)
            {
                if (!all[i].m_destroyed)
                {
                    Engine.CallMessage(all[i], "OnApplicationQuit");
                }
            }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }

    public static class Screen
    {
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

        public static float dpi
        {
            get { return 160f; }
        }

        public static bool fullScreen { get; set; }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_width = width;
            s_height = height;
            fullScreen = fullscreen;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    /// <summary>No input device: nothing is pressed, the mouse stays at zero.</summary>
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static bool anyKey
        {
            get { return false; }
        }

        public static bool anyKeyDown
        {
            get { return false; }
        }

        public static int touchCount
        {
            get { return 0; }
        }

        public static bool multiTouchEnabled { get; set; }

        public static string inputString
        {
            get { return ""; }
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }

        public static bool GetKey(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }
    }

    public static class Time
    {
        internal static float s_time;
        internal static float s_deltaTime;
        internal static float s_unscaledTime;
        internal static float s_unscaledDeltaTime;
        internal static float s_fixedTime;
        internal static int s_frameCount;
        internal static bool s_inFixedStep;

        private static float s_timeScale = 1f;

        /// <summary>Game time at the start of this frame (the fixed-step time inside FixedUpdate).</summary>
        public static float time
        {
            get { return s_inFixedStep ? s_fixedTime : s_time; }
        }

        /// <summary>Scaled seconds since the last frame (fixedDeltaTime inside FixedUpdate).</summary>
        public static float deltaTime
        {
            get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; }
        }

        public static float unscaledTime
        {
            get { return s_unscaledTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_unscaledDeltaTime; }
        }

        public static float fixedTime
        {
            get { return s_fixedTime; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static float smoothDeltaTime
        {
            get { return s_deltaTime; }
        }

        public static float timeSinceLevelLoad
        {
            get { return s_time; }
        }

        public static int frameCount
        {
            get { return s_frameCount; }
        }

        public static float realtimeSinceStartup
        {
            get { return Player.RealTime; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        internal static void BeginFrame(float unscaledDelta)
        {
            s_frameCount++;
            s_unscaledDeltaTime = unscaledDelta;
            s_unscaledTime += unscaledDelta;
            s_deltaTime = unscaledDelta * s_timeScale;
            s_time += s_deltaTime;
        }

        internal static void ResetTime()
        {
            s_time = 0f;
            s_deltaTime = 0f;
            s_unscaledTime = 0f;
            s_unscaledDeltaTime = 0f;
            s_fixedTime = 0f;
            s_frameCount = 0;
            s_inFixedStep = false;
            s_timeScale = 1f;
        }
    }

    public static class Random
    {
        private static System.Random s_random = new System.Random();

        public static void InitState(int seed)
        {
            s_random = new System.Random(seed);
        }

        public static int seed
        {
            set { InitState(value); }
        }

        /// <summary>An int in [min, max) (min when max &lt;= min).</summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return s_random.Next(min, max);
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)s_random.NextDouble() * (max - min);
        }

        public static float value
        {
            get { return (float)s_random.NextDouble(); }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, Mathf.PI * 2f);
                float r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
            }
        }
    }

    /// <summary>Writes each message as one line: Log to stdout, LogWarning to stdout with "Warning: ", errors to stderr with "Error: ".</summary>
    public static class Debug
    {
        public static bool isDebugBuild
        {
            get { return true; }
        }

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

        public static void Log(object message, Object context)
        {
            Out(Text(message));
        }

        public static void LogFormat(string format, params object[] args)
        {
            Out(string.Format(format, args));
        }

        public static void LogFormat(Object context, string format, params object[] args)
        {
            Out(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Out("Warning: " + Text(message));
        }

        public static void LogWarning(object message, Object context)
        {
            Out("Warning: " + Text(message));
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Out("Warning: " + string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Err("Error: " + Text(message));
        }

        public static void LogError(object message, Object context)
        {
            Err("Error: " + Text(message));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Err("Error: " + string.Format(format, args));
        }

        public static void LogErrorFormat(Object context, string format, params object[] args)
        {
            Err("Error: " + string.Format(format, args));
        }

        /// <summary>The exception's type and message, then where it was thrown, on one line.</summary>
        public static void LogException(Exception exception)
        {
            LogException(exception, null);
        }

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

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Err("Error: Assertion failed");
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                Err("Error: Assertion failed: " + Text(message));
            }
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void Break()
        {
        }
    }

    public struct LayerMask
    {
        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.m_Mask = intVal;
            return mask;
        }

        public static string LayerToName(int layer)
        {
            switch (layer)
            {
                case 0: return "Default";
                case 1: return "TransparentFX";
                case 2: return "Ignore Raycast";
                case 4: return "Water";
                case 5: return "UI";
                default: return "";
            }
        }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < 32; i++)
            {
                if (LayerToName(i) == layerName && layerName.Length > 0)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
