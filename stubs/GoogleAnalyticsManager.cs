// Stand-in for the Google Analytics plug-in (GoogleAnalyticsManager): prints each screen and event sent.
using UnityEngine;

public static class GoogleAnalyticsManager
{
	public static void Init(string trackingId)
	{
		Debug.Log("[Analytics] init " + trackingId);
	}

	public static void SetScreen(string name)
	{
		Debug.Log("[Analytics] screen: " + name);
	}

	public static void SendEvent(string category, string action, string label, long value)
	{
		Debug.Log("[Analytics] event: " + category + " / " + action + " / " + label + " / " + value);
	}
}
