using UnityEngine;

/// <summary>
/// Writes its events to the log: no analytics service is reached.
/// </summary>
public static class AnalyticsTool
{
    public static void AdStart(string reason)
    {
        Debug.Log("Analytics: AdStart " + reason);
    }

    public static void AdComplete(string reason)
    {
        Debug.Log("Analytics: AdComplete " + reason);
    }

    public static void AdSkip(string reason)
    {
        Debug.Log("Analytics: AdSkip " + reason);
    }

    public static void LevelQuit()
    {
        Debug.Log("Analytics: LevelQuit");
    }
}
