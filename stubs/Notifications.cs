// Stand-in for the device's local notifications (Notifications): Set prints that it was called.
using UnityEngine;

public static class Notifications
{
	public static void Set()
	{
		Debug.Log("[Notifications] Set");
	}
}
