// Stand-in for Google Analytics (GoogleAnalyticsV3): nothing is sent; it prints what it is asked.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public void StartSession() => Console.WriteLine("[analytics] session started");

    public void LogEvent(string category, string action, string label, long value) =>
        Console.WriteLine("[analytics] " + category + " / " + action + " / " + label + " / " + value);
}
