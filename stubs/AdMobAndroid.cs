// Stand-in for the AdMob Android plug-in (AdMobAndroid, AdMobAndroidManager, AdMobAdPlacement,
// AdMobAndroidAd): a banner is shown or removed (bannerShown); an interstitial request is answered
// half a second later, as a phone answers: filled when Application.internetReachability says
// reachable then, failed ("Network Error") when not; displaying a filled one shows it
// (interstitialsShown) and closes it at once.
using System;
using UnityEngine;

public enum AdMobAdPlacement { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public enum AdMobAndroidAd { Banner, IABMediumRectangle, IABBanner, IABLeaderboard, SmartBanner }

public static class AdMobAndroidManager
{
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialDismissingScreenEvent;

	internal static void FireReceived() { if (interstitialReceivedAdEvent != null) interstitialReceivedAdEvent(); }
	internal static void FireFailed(string error) { if (interstitialFailedToReceiveAdEvent != null) interstitialFailedToReceiveAdEvent(error); }
	internal static void FireDismissing() { if (interstitialDismissingScreenEvent != null) interstitialDismissingScreenEvent(); }
}

public static class AdMobAndroid
{
	public static bool bannerShown;
	public static int interstitialsShown;
	static bool interstitialLoaded;

	public static void init(string publisherId)
	{
		Debug.Log("[AdMob] init " + publisherId);
	}

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Debug.Log("[AdMob] banner shown: " + type + " at " + placement);
		bannerShown = true;
	}

	public static void destroyBanner()
	{
		Debug.Log("[AdMob] banner removed");
		bannerShown = false;
	}

	public static void requestInterstital(string adUnitId)
	{
		Debug.Log("[AdMob] interstitial requested: " + adUnitId);
		Host.Later(30, Answer);
	}

	static void Answer()
	{
		interstitialLoaded = Application.internetReachability != NetworkReachability.NotReachable;
		if (interstitialLoaded) AdMobAndroidManager.FireReceived();
		else AdMobAndroidManager.FireFailed("Network Error");
	}

	public static void displayInterstital()
	{
		// Like the plug-in, nothing is shown without a filled request.
		if (!interstitialLoaded)
		{
			Debug.Log("[AdMob] no interstitial to display");
			return;
		}
		interstitialLoaded = false;
		interstitialsShown++;
		Debug.Log("[AdMob] interstitial shown (" + interstitialsShown + ")");
		AdMobAndroidManager.FireDismissing();
	}
}
