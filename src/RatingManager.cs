using UnityEngine;

/// <summary>
/// Offers the native rating dialog; its answer comes back to AdManager (ButtonPressed, AppRated).
/// </summary>
public static class RatingManager
{
	public static bool hasRatedThisSession;

	public static void Init()
	{
		hasRatedThisSession = false;
	}

	/// <summary>
	/// False, and no dialog, once RaterShown is 1 (answered already).
	/// </summary>
	public static bool Show()
	{
		if (PlayerPrefs.GetInt("RaterShown", 0) == 1)
		{
			return false;
		}
		RatingAndroid.ShowRateDialog("Rate the game", "Do you like the game? Please rate it!");
		hasRatedThisSession = true;
		return true;
	}
}
