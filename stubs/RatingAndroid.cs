// Stand-in for the native Android rating dialog plug-in (RatingAndroid): ShowRateDialog prints the
// dialog and keeps it open; the host answers it with Answer(option) (`rate OPTION`), which sends
// ButtonPressed(option), and AppRated for "Rate", to the object named by SetCallbackName.
using UnityEngine;

public static class RatingAndroid
{
	public static bool dialogOpen;
	static string callbackName;

	public static void SetCallbackName(string objectName)
	{
		callbackName = objectName;
	}

	public static void ShowRateDialog(string title, string message)
	{
		Debug.Log("[Rating] dialog: " + title + " - " + message);
		dialogOpen = true;
	}

	public static void Answer(string option)
	{
		if (!dialogOpen)
		{
			Debug.Log("[Rating] no rating dialog is open");
			return;
		}
		dialogOpen = false;
		Debug.Log("[Rating] answered: " + option);
		GameObject target = callbackName == null ? null : GameObject.Find(callbackName);
		if (!target)
		{
			Debug.Log("[Rating] no callback object " + callbackName);
			return;
		}
		target.SendMessage("ButtonPressed", option);
		if (option == "Rate") target.SendMessage("AppRated");
	}
}
