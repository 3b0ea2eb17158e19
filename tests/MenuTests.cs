/*
 * Drives the main menu and the screens it opens with scripted clicks, key presses and waits, then
 * checks scene names, shown text, tappability, global state and the log. Looping tests call Launch
 * and Boot again for each case, so one case's scene and game state don't carry into the next. The
 * 3.2 s waits let a menu pane finish rolling in, and the 0.6 s waits let a scene change finish.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void PanesRollInWithTheirTitleIgnoreTapsWhileRollingAndGoBack()
	{
		Boot();
		// ChampAction is tapped while the Free pane is still rolling in, so the tap is dropped and
		// the title must still read Free Mode.
		Run("click FreeAction", "click ChampAction", "wait 3.2");
		Assert.Equal("Free Mode", Text("Title"));
		Assert.True(Tappable("PenaltyKickAction"));
		Run("click BackAction", "wait 3.2", "click ChampAction", "wait 3.2");
		Assert.Equal("Championship", Text("Title"));
		Run("key escape", "wait 3.2", "click ChallengeAction", "wait 3.2");
		Assert.Equal("Challenge", Text("Title"));
		Run("key escape", "wait 3.2");
		// Escape from an open pane returns to the root menu without quitting; only the next Escape
		// at the root sets QuitRequested.
		Assert.True(Tappable("FreeAction") && !Host.QuitRequested);
		Run("key escape");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void LoadChampionshipIsHiddenAndUntappableWithoutASave()
	{
		Boot();
		Run("click ChampAction", "wait 3.2");
		// Asserting false on the OR requires both that the button can't be tapped and that its
		// label isn't rendered.
		Assert.False(Tappable("LoadChampAction") || Find("LoadChampLabel").renderer.enabled);
	}

	[Fact]
	public void ModeButtonsSetTheGameStateAndOpenTheCountryPickWhoseBackReturns()
	{
		foreach (var (pane, mode, state) in new[] {
			("FreeAction", "FreeKickAction", Global.GameState.FreeFree), ("FreeAction", "PenaltyKickAction", Global.GameState.FreePenalty),
			("ChallengeAction", "TimeAttackAction", Global.GameState.TimeAttackChallenge), ("ChallengeAction", "OneHitAction", Global.GameState.OneHitChallenge),
			("ChampAction", "NewChampAction", Global.GameState.ChampNew) })
		{
			Launch();
			Boot();
			Run("click " + pane, "wait 3.2", "click " + mode, "wait 0.6");
			Assert.Equal("CountryPickScene", Scene);
			Assert.Equal(state, Global.gameState);
			Run("click BackAction", "wait 0.6");
			Assert.Equal("MainMenu", Scene);
		}
	}

	[Fact]
	public void AboutReturnsToTheMenuOnATapOrTheBackKey()
	{
		Boot();
		// Each pass leaves About by a different route; the 3.2 s wait at the start of each pass
		// comes before the About tap.
		foreach (string back in new[] { "click AboutScreen", "key escape" })
		{
			Run("wait 3.2", "click AboutAction", "wait 0.6");
			Assert.Equal("AboutScene", Scene);
			Run(back, "wait 0.6");
			Assert.Equal("MainMenu", Scene);
		}
	}

	[Fact]
	public void HelpTurnsBetweenItsTwoPagesAndReturnsToTheMenu()
	{
		Boot();
		Run("click HelpAction", "wait 0.6");
		Assert.Equal("1/2", Text("PageNumber"));
		Run("click NextPageAction");
		Assert.Equal("2/2", Text("PageNumber"));
		Assert.True(Shown("Page2") && !Shown("Page1"));
		// A second NextPageAction wraps from page 2 back to page 1 rather than stopping.
		Run("click NextPageAction");
		Assert.Equal("1/2", Text("PageNumber"));
		Assert.True(Shown("Page1") && !Shown("Page2"));
		Run("click BackToMainAction", "wait 0.6");
		Assert.Equal("MainMenu", Scene);
		Run("wait 3.2", "click HelpAction", "wait 0.6", "key escape", "wait 0.6");
		Assert.Equal("MainMenu", Scene);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShopActionOpensTheUpgradeShop()
	{
		Boot();
		Run("click ShopAction", "wait 0.6");
		Assert.Equal("ShopScene", Scene);
	}

	[Fact]
	public void PremiumAndTheCashShopObjectOpenTheCashShopWithoutAds()
	{
		foreach (string go in new[] { "PremiumAction", "GoToCashShop" })
		{
			Launch();
			Boot();
			Run("click " + go, "wait 0.6");
			Assert.Equal("CashShopScene", Scene);
			Assert.False(AdMobAndroid.bannerShown || AdMobUniversal.canShowInterstitial);
		}
	}

	[Fact]
	public void CountryPickStepsThroughNationsAndStartsAMatchWithThePick()
	{
		Boot();
		// One PrevAction from the first nation shows Poland, and two NextAction presses from there
		// reach Germany.
		Run("click FreeAction", "wait 3.2", "click PenaltyKickAction", "wait 0.6", "click PrevAction");
		Assert.Equal("Poland", Text("NationName"));
		Run("click NextAction", "click NextAction");
		Assert.Equal("Germany", Text("NationName"));
		Assert.Equal("flag_germany", Find("NationFlag").renderer.material.mainTexture.name);
		Run("click PickAction", "wait 0.6");
		Assert.Equal("GameScene", Scene);
		Assert.False(AdMobAndroid.bannerShown);
		MatchInfo m = Global.matchInfo;
		Assert.Equal(MatchInfo.MatchType.Penalty, m.matchType);
		Assert.Equal("Germany", m.player.name);
		// The opponent must be a different object from the player's nation.
		Assert.NotSame(m.player, m.opponent);
	}

	[Fact]
	public void ChampionshipPickSlidesInThePlayButtonThatStartsIt()
	{
		Boot();
		Run("click ChampAction", "wait 3.2", "click NewChampAction", "wait 0.6", "click NextAction", "click PickAction");
		// Right after the pick, the play button can't yet be tapped; the 1 s wait lets it slide
		// in.
		Assert.False(Tappable("PlayButton"));
		// Only log text written after this point is searched, so the banner message must come from
		// starting the championship.
		int n = Log.Length;
		Run("wait 1", "click PlayButton", "wait 0.1");
		Assert.Equal("ChampionshipScene", Scene);
		Assert.Contains("[AdMob] banner shown", Log.Substring(n));
		Assert.Equal("Germany", Global.championship.playerNation.name);
	}
}
