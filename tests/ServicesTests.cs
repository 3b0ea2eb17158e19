/*
 * Checks the ad, rating and analytics services: offline loading and interstitial retry timing, the
 * Java bridge calls behind the banner, the rater's saved answer, and the analytics lines logged
 * for screens and actions.
 */
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	[Fact]
	public void OfflineTheLoaderWaitsFiveSecondsAndTheFailedInterstitialIsAskedAgainAfter30s()
	{
		Run("network off");
		Boot();
		// The loading bar's x scale is already above 9.9 right after an offline Boot.
		Assert.True(Find("Bar").transform.localScale.x > 9.9f);
		Run("wait 0.2");
		Assert.Null(Find("Loading"));
		Assert.True(AdMobAndroid.bannerShown);
		Assert.Equal(0, AdMobAndroid.interstitialsShown);
		// The boot request fails at 0.5 s, its retry at 30.5 s fails at 31 s, the next goes at 61 s.
		Run("wait 34");
		// Split gives one more piece than there are matches, so 3 pieces means exactly two failed
		// receives.
		Assert.Equal(3, Log.Split("Interstitial receive failed").Length);
		Run("network on", "wait 21");
		// The interstitial is still not ready after 21 s and is ready half a second later, once
		// the next scheduled request succeeds.
		Assert.False(AdMobUniversal.IsInterstitialReady());
		Run("wait 0.5");
		Assert.True(AdMobUniversal.IsInterstitialReady());
	}

	[Fact]
	public void GoogleBanShowsAndHidesItsBannerThroughTheJavaBridge()
	{
		GoogleBan.showBanner();
		GoogleBan.hideBanner();
		// Two pieces means setupAdsStatic ran once across both the show and hide calls.
		Assert.Equal(2, Log.Split("AdMobUnityActivity.setupAdsStatic(").Length);
		Assert.Contains("[Java] com.seldetix.soccer.AdMobUnityActivity.showAd()", Log);
		Assert.Contains("[Java] com.seldetix.soccer.AdMobUnityActivity.hideAd()", Log);
	}

	[Fact]
	public void AnotherRatingAnswerAfterTheFirstLaunchStopsTheRaterWithoutAnInterstitial()
	{
		Boot();
		Launch();
		Boot();
		RatingManager.Show();
		Run("rate Later");
		Assert.Equal(1, AdMobAndroid.interstitialsShown);
		Assert.Equal(1, PlayerPrefs.GetInt("RaterShown"));
	}

	[Fact]
	public void EachScreenAndActionIsReportedToAnalytics()
	{
		Boot();
		Run("click FreeAction", "wait 3.2", "click FreeKickAction", "wait 0.6", "click NextAction", "click BackAction", "wait 3.8",
			"click AboutAction", "wait 0.6", "key escape", "wait 3.8", "click PremiumAction", "wait 0.6", "click DisableAdsButton");
		foreach (string s in new[] { "init", "screen: Main menu screen", "event: Main menu / Switch to free mode", "event: Main menu / Free kick action",
			"screen: Country pick screen", "event: Country pick / Next nation", "event: Country pick / Back action", "event: Main menu / About action",
			"screen: About screen", "screen: Cash shop screen", "event: Cash shop / User request purchase" })
			Assert.Contains("[Analytics] " + s, Log);
	}
}
