// Stand-in for the device's local notifications (Notifications): Set prints the reminder it would set.
using UnityEngine;

public static class Notifications
{
	public static void Set()
	{
		Debug.Log("[Notifications] local notification set: come back and play, in 24 h");
	}
}
