/*
 * Exercises the cash shop: buy and restore attempts with the network off and on, a paid purchase
 * that ends ads on later screens, and leaving the shop by button or Escape. OpenShop boots and
 * reaches the shop through PremiumAction.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	void OpenShop()
	{
		Boot();
		Run("click PremiumAction", "wait 0.6");
	}

	[Fact]
	public void BuyingOfflineSaysNoConnectionForFourSecondsAndUnpaidKeepsTheAds()
	{
		OpenShop();
		// At 3.9 s the no-connection overlay is still up; the further 0.2 s passes the four-second
		// mark before the next try.
		Run("network off", "click DisableAdsButton", "wait 3.9");
		Assert.True(Shown("Overlay"));
		Assert.Equal("Connection is not available", Text("OverlayText"));
		Run("wait 0.2", "network on", "click DisableAdsButton");
		Assert.StartsWith("Retrieving product info", Text("OverlayText"));
		Assert.False(Shown("Overlay") || Global.purchaseDone);
		Assert.True(Tappable("DisableAdsButton"));
	}

	[Fact]
	public void PaidPurchaseIsSavedHidesTheOfferAndRestoreAndEndsAllAds()
	{
		// Set before the shop opens, so the purchase in this test completes as paid.
		Unibiller.paidForTesting = true;
		OpenShop();
		Run("click DisableAdsButton");
		Assert.True(Global.purchaseDone);
		Assert.False(Shown("Overlay") || Tappable("DisableAdsButton") || Tappable("RestoreButton"));
		Assert.False(Find("OfferText").renderer.enabled);
		Assert.Empty(Host.Exceptions);
		// From here on the log must hold no AdMob line, even through the championship start, which
		// logs a banner when ads are on.
		int n = Log.Length;
		Run("key escape", "wait 0.6");
		Assert.False(AdMobAndroid.bannerShown);
		Run("wait 3.5", "click ChampAction", "wait 3.2", "click NewChampAction", "wait 0.6", "click PickAction", "wait 1", "click PlayButton", "wait 0.1");
		Assert.Equal("ChampionshipScene", Scene);
		Assert.DoesNotContain("[AdMob]", Log.Substring(n));
	}

	[Fact]
	public void RestoreOfflineSaysNoConnectionForThreeSecondsOnlineAsksTheStore()
	{
		OpenShop();
		// At 2.9 s the overlay is still up; the extra 0.2 s carries past three seconds before the
		// online retry.
		Run("network off", "click RestoreButton", "wait 2.9");
		Assert.True(Shown("Overlay"));
		Assert.Equal("Connection is not available", Text("OverlayText"));
		Run("wait 0.2", "network on", "click RestoreButton");
		Assert.Contains("Transactions restored.", Log);
		Assert.False(Shown("Overlay"));
	}

	[Fact]
	public void BackButtonOrBackKeyReturnsToTheMenuEvenWithoutAFader()
	{
		OpenShop();
		Run("click BackButton", "wait 0.6");
		Assert.Equal("MainMenu", Scene);
		Assert.True(AdMobAndroid.bannerShown);
		Run("click GoToCashShop");
		// Removing the SceneFade component checks that Escape still returns to MainMenu without
		// it.
		Object.DestroyImmediate(Find("CashShopController").GetComponent<SceneFade>());
		Run("key escape");
		Assert.Equal("MainMenu", Scene);
		Assert.Empty(Host.Exceptions);
	}
}
