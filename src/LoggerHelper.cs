using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Project log front end: Debug and Info go to Debug.Log, Warning and Error to Debug.LogWarning and
/// Debug.LogError. showStack adds the calling method, so a line can be traced back without a full
/// stack dump.
/// </summary>
public static class LoggerHelper
{
    public static void Debug(string message, bool showStack = false)
    {
        UnityEngine.Debug.Log(Format(message, showStack));
    }

    public static void Info(string message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void Warning(string message, bool showStack = false)
    {
        UnityEngine.Debug.LogWarning(Format(message, showStack));
    }

    public static void Error(string message, bool showStack = false)
    {
        UnityEngine.Debug.LogError(Format(message, showStack));
    }

    private static string Format(string message, bool showStack)
    {
        if (!showStack)
        {
            return message;
        }

        // Frame 0 is this method, 1 the level method above, 2 the caller.
        StackFrame frame = new StackFrame(2, false);
        System.Reflection.MethodBase method = frame.GetMethod();
        if (method == null)
        {
            return message;
        }
        string typeName = method.DeclaringType != null ? method.DeclaringType.Name + "." : string.Empty;
        return message + " (at " + typeName + method.Name + ")";
    }
}

/// <summary>
/// Rough timing of a named piece of work: BeginTest(name) starts the clock, PrintTest(name,
/// thresholdSec) logs the elapsed time when it is over the threshold. Names are independent, so
/// nested or interleaved tests do not disturb each other.
/// </summary>
public static class TimeDebugTool
{
    private static Dictionary<string, Stopwatch> s_watches = new Dictionary<string, Stopwatch>();

    public static void BeginTest(string name)
    {
        s_watches[name] = Stopwatch.StartNew();
    }

    public static void PrintTest(string name, float thresholdSec)
    {
        Stopwatch watch;
        if (!s_watches.TryGetValue(name, out watch))
        {
            return;
        }

        s_watches.Remove(name);
        double seconds = watch.Elapsed.TotalSeconds;
        if (seconds > thresholdSec)
        {
            UnityEngine.Debug.Log("[TIME] " + name + " took " + seconds.ToString("0.000") + " s");
        }
    }
}
