// Analytics stand-in: the analytics SDK's event logger, writing each event with Debug.Log.
using UnityEngine;

public class GoogleAnalyticsV4
{
    public static readonly GoogleAnalyticsV4 Instance = new GoogleAnalyticsV4();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}
