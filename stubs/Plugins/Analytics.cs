// Stand-in for the analytics plug-in (GoogleAnalyticsV3): each hit is written as a log line.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Debug.Log("analytics: screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value = 0)
    {
        Debug.Log("analytics: event " + eventCategory + "/" + eventAction + "/" + eventLabel + " " + value);
    }

    public void LogException(string exceptionDescription, bool isFatal)
    {
        Debug.Log("analytics: exception " + exceptionDescription + (isFatal ? " (fatal)" : string.Empty));
    }
}
