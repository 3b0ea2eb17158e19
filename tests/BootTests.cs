using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootCountsTheLaunchInitialisesTheServicesAndRollsInTheMenu()
	{
		// A saved setting can't stand for a purchase: only the store grants it.
		PlayerPrefs.SetInt("PurchaseDone", 1);
		Boot();
		Assert.Equal(1, PlayerPrefs.GetInt("LaunchCount"));
		Assert.True("MainMenu" == Scene, Log);
		Assert.Null(Find("Loading"));
		Assert.Contains("[Unibiller] Initialise", Log);
		Assert.Contains("[Notifications]", Log);
		Assert.True(AdMobAndroid.bannerShown);
		Assert.Equal(1, AdMobAndroid.interstitialsShown);
		Assert.True(Tappable("FreeAction"));
		Assert.Empty(Host.Exceptions);
	}
}
