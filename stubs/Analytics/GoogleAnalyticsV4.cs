// Analytics stand-in: the analytics SDK's event logger, keeping the events and writing each with Debug.Log.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4
{
    public static readonly GoogleAnalyticsV4 Instance = new GoogleAnalyticsV4();

    private readonly List<string> _events = new List<string>();

    public IList<string> Events { get { return _events; } }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        var line = eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value;
        _events.Add(line);
        Debug.Log("Analytics: " + line);
    }
}
