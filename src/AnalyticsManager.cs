/*
 * Static front for GoogleAnalyticsManager. SendView sets the screen and also sends a "Main" event.
 * The one-argument ReportEvent uses its name as category, action and label, always with value 0.
 */
using UnityEngine;

public static class AnalyticsManager {
    public static void Init() {
        GoogleAnalyticsManager.Init("UA-00000000-0");
    }

    public static void SendView(string view) {
        GoogleAnalyticsManager.SetScreen(view);
        ReportEvent("Main");
    }

    public static void ReportEvent(string eventName) {
        GoogleAnalyticsManager.SendEvent(eventName, eventName, eventName, 0);
    }

    public static void ReportEvent(string category, string action, string label) {
        GoogleAnalyticsManager.SendEvent(category, action, label, 0);
    }
}
