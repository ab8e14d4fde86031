// Stand-in for the Bugly crash-reporting plug-in: BuglyAgent writes its settings to the log and
// reports nothing anywhere. Not Bugly's code.
using UnityEngine;

public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable)
    {
        Debug.Log("BuglyAgent.ConfigDebugMode(" + enable + ")");
    }

    public static void InitWithAppId(string appId)
    {
        Debug.Log("BuglyAgent.InitWithAppId(" + appId + ")");
    }

    public static void EnableExceptionHandler()
    {
        Debug.Log("BuglyAgent.EnableExceptionHandler()");
    }
}
