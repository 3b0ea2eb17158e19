/*
 * Plays the match scene through simulated swipes, touches, keys and clicks and checks goals,
 * saves, misses, each match type's rules, the overlays, replay, camera control and the ads and
 * rating shown on leaving. Match boots and sets Global.matchInfo for the first two nations before
 * Open loads the scene, which is ready for a shot 2 s later. Shoot converts a target x on the goal
 * line into a swipe, so tests aim by position; results are read from scene texts, Shown overlays
 * and Global.player totals.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The match scene and the rules it rests on.</summary>
public class MatchTests : GameTest
{
	static Transform Ball => Find("Ball").transform;
	static Transform Anchor => Find("CameraAnchor").transform;

	/// <summary>Boots, then opens the match as the country pick does; 2 s later the ball can be kicked.</summary>
	void Match(MatchInfo.MatchType t)
	{
		Boot();
		Global.matchInfo = new MatchInfo { matchType = t, player = Nationality.all[0], opponent = Nationality.all[1] };
		Open();
	}

	static void Open()
	{
		Application.LoadLevel("GameScene");
		Host.Run(2);
	}

	/// <summary>A swipe that sends the ball across the goal line at x (sideways/forward = k*ux); dy sets the lift.</summary>
	static void Shoot(float x, float dy = 200)
	{
		// To reach x on the goal line at z = 0 the ball needs sideways over forward speed (x -
		// ball x) / -ball z, and a swipe gives k times its unit x component ux, so ux is that
		// ratio over k. Setting dx = dy·ux/√(1 - ux²) makes dx/√(dx² + dy²) equal ux; for a
		// penalty to x = 3.2 from (0, -11), ux ≈ 0.58 and dx ≈ 143 at dy 200. The formula needs ux
		// between -1 and 1; the last argument, 0.3, is the swipe's length in seconds.
		float k = Global.matchInfo.matchType == MatchInfo.MatchType.Penalty ? 0.5f : 0.833f;
		float ux = (x - Ball.position.x) / -Ball.position.z / k;
		Program.Swipe(dy * ux / MathF.Sqrt(1 - ux * ux), dy, 0.3f);
	}

	static Vector3 Screen(string name) => Find("Main Camera").GetComponent<Camera>().WorldToScreenPoint(Find(name).transform.position);

	/// <summary>
	/// Sets every touch for the next frame and runs exactly one, so each call is one step of a
	/// multi-finger gesture.
	/// </summary>
	static void Touches(params (int id, Vector3 p, TouchPhase ph)[] ts)
	{
		Input.SetTouches(Array.ConvertAll(ts, t => new Touch { fingerId = t.id, position = t.p, phase = t.ph }));
		Host.Frame();
	}

	[Fact]
	public void FreeKickFromARandomSpotScoresOrMissesAndTheNextBallComesTwoSecondsLater()
	{
		Match(MatchInfo.MatchType.FreeKick);
		Vector3 spot = Ball.position;
		Assert.InRange(spot.z, -25f, -18f);
		Assert.InRange(spot.x, -8f, 8f);
		Shoot(3.2f);
		Host.Run(2);
		Assert.Equal("1", Text("Goals"));
		Assert.True(Shown("GoalSplash"));
		Assert.Equal(1, Global.player.totalBallsGoal);
		Assert.NotEqual(spot, Ball.position);
		Host.Run(1.5f);
		Assert.Equal(spot, Ball.position);
		Shoot(9f);
		Host.Run(5);
		// A wide shot counts as missed between 5 and 6 s after the kick, not at once.
		Assert.Equal("0", Text("Missed"));
		Host.Run(1);
		Assert.Equal("1", Text("Missed"));
		Assert.True(Shown("MissSplash"));
		Assert.Equal(1, Global.player.totalBallsMissed);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PenaltyIsTakenFromTheSpotPastAWallOfTwoAfterATwoSecondRunUp()
	{
		Match(MatchInfo.MatchType.Penalty);
		Assert.Equal(new Vector3(0, 0.11f, -11), Ball.position);
		Assert.Equal(2, Array.FindAll(Find("Wall").GetComponentsInChildren<Transform>(), t => t.gameObject.activeSelf && t.name == "WallMember").Length);
		Assert.Equal(-9.95f, Find("Wall").transform.position.z, 2);
		Assert.NotEqual(0f, Anchor.rotation.eulerAngles.x);
		Shoot(3.2f);
		Host.Run(1.9f);
		// At 1.9 s the ball still rests on the spot during the 2 s run-up; by 2.9 s the goal is
		// in.
		Assert.Equal(-11f, Ball.position.z);
		Host.Run(1);
		Assert.Equal("1", Text("Goals"));
		// A swipe too slow to give the ball any speed is missed 1 s after the kick.
		Host.Run(2);
		Program.Swipe(0, 200, 3);
		Host.Run(3.1f);
		Assert.Equal("1", Text("Missed"));
	}

	[Fact]
	public void KeeperHoldsAShotAtItParriesALowOneAndCannotReachTheCorner()
	{
		Match(MatchInfo.MatchType.Penalty);
		// Shoot(0) aims at the middle and is held, the ball reparented to the hands; a lower lift
		// of 70 is parried, leaving the ball between z -2 and -0.5; the corner at -3.2 is beyond
		// the keeper, who stops at x -2.
		Shoot(0);
		Host.Run(4);
		Assert.Contains("Keeper: caught", Log);
		Assert.Equal("Hands", Ball.parent.name);
		Assert.Equal("1", Text("Saved"));
		Assert.True(Shown("DefSplash"));
		Host.Run(2);
		Shoot(0, 70);
		Host.Run(4);
		Assert.Contains("Keeper: parried", Log);
		Assert.InRange(Ball.position.z, -2f, -0.5f);
		Assert.Equal("2", Text("Saved"));
		Host.Run(2);
		Shoot(-3.2f);
		Host.Run(4);
		Assert.Equal(-2f, Find("Keeper").transform.position.x, 2);
		Assert.Equal("1", Text("Goals"));
		Assert.Equal(2, Global.player.totalBallsDefended);
	}

	[Fact]
	public void TimeAttackClockStartsAtSixtyChangesColourGainsASecondAGoalAndEndsAtZero()
	{
		Match(MatchInfo.MatchType.TimeAttackChallenge);
		Func<float> clock = () => float.Parse(Text("Clock"));
		Func<Color> colour = () => Find("Clock").renderer.material.color;
		Assert.Equal(59.5f, clock(), 1);
		Assert.Equal(Color.green, colour());
		Shoot(3.2f);
		Host.Run(1.7f);
		Assert.Equal(58.5f, clock(), 1);
		Assert.InRange(Find("TimeText").transform.position.y, 0, 3);
		// Read once a second: green at 25.5, yellow at 24.5 and still at 10.5, orange (1, 0.5, 0)
		// at 9.5, so the colour changes between those readings; 10 s on, the clock stops at 00:00
		// and the end overlay shows.
		Host.Run(33);
		Assert.Equal(25.5f, clock(), 1);
		Assert.Equal(Color.green, colour());
		Host.Run(1);
		Assert.Equal(Color.yellow, colour());
		Host.Run(14);
		Assert.Equal(10.5f, clock(), 1);
		Assert.Equal(Color.yellow, colour());
		Host.Run(1);
		Assert.Equal(new Color(1, 0.5f, 0), colour());
		Assert.False(Shown("EndgameOverlay"));
		Host.Run(10);
		Assert.Equal("00:00", Text("Clock"));
		Assert.True(Shown("EndgameOverlay"));
		Assert.Equal("TIME IS UP!", Text("EndTitle"));
		Assert.Equal("Goals: 1", Text("EndScore"));
	}

	[Fact]
	public void OneHitEndsAtTheFirstSaveOrMiss()
	{
		Match(MatchInfo.MatchType.OneHitChallenge);
		Shoot(3.2f);
		Host.Run(4);
		Assert.Equal("1", Text("OneHitGoals"));
		Assert.False(Shown("EndgameOverlay"));
		// The first save ends a one-hit game at once, while the earlier goal let it go on; a miss
		// ends it too, after the same 5 to 6 s as in free kicks.
		Shoot(0);
		Host.Run(3);
		Assert.True(Shown("EndgameOverlay"));
		Assert.Equal("GAME OVER", Text("EndTitle"));
		Assert.Equal("Goals: 1", Text("EndScore"));
		Open();
		Shoot(9);
		Host.Run(5);
		Assert.False(Shown("EndgameOverlay"));
		Host.Run(1);
		Assert.True(Shown("EndgameOverlay"));
	}

	/// <summary>A new championship's first match, opened as its screen opens it.</summary>
	void ChampionshipMatch()
	{
		Boot();
		Global.championship = new ChampionshipInfo(Nationality.all[0]);
		Global.championship.InitNextMatch();
		Open();
	}

	[Fact]
	public void ChampionshipMatchShowsTheOpponentsTurnAfterEachBallAndEndsAfterFiveIntoTheChampionship()
	{
		ChampionshipMatch();
		Shoot(3.2f);
		Host.Run(5);
		// After each ball the opponent's turn overlay shows its shot's result and both scores, and
		// is gone 5 s later with the next ball number.
		Assert.True(Shown("OpponentTurnOverlay"));
		Assert.Contains(Text("OpponentShotResult"), new[] { "SCORED!", "MISSED!" });
		Assert.Equal("" + Global.matchInfo.opponentGoals, Text("OpponentScore"));
		Assert.Equal("1", Text("PlayerScore"));
		Host.Run(5);
		Assert.False(Shown("OpponentTurnOverlay"));
		Assert.Equal("BALL 2", Text("BallNum"));
		for (int i = 0; i < 4; i++)
		{
			Assert.False(Shown("EndgameOverlay"));
			Shoot(3.2f);
			Host.Run(10);
		}
		Assert.True(Shown("EndgameOverlay"));
		Assert.Equal("YOU WON!", Text("EndTitle"));
		Assert.Equal("5 : " + Global.matchInfo.opponentGoals, Text("EndScore"));
		Run("click BackToChampAction", "wait 1");
		Assert.Equal("ChampionshipScene", Scene);
		// A 5-goal win becomes 3 group points for the player and moves the championship on to
		// round 2.
		Assert.Equal(3, Global.championship.groupScores[0]);
		Assert.Equal(2, Global.championship.currentRound);
	}

	[Fact]
	public void TiedChampionshipMatchGoesOnForFiveMoreBallsWithTheTieText()
	{
		ChampionshipMatch();
		for (int i = 0; i < 5; i++)
		{
			Shoot(3.2f);
			Host.Run(6);
			// The opponent's shots are chance: the test evens the score before the fifth turn ends.
			if (i == 4) Global.matchInfo.opponentGoals = Global.matchInfo.ballsGoal;
			Host.Run(4);
		}
		Assert.False(Shown("EndgameOverlay"));
		Assert.True(Shown("TieText"));
		Assert.Equal("TIE! Playing to 10 balls", Text("TieText"));
		Assert.Equal("BALL 6", Text("BallNum"));
		for (int i = 0; i < 5; i++)
		{
			Assert.False(Shown("EndgameOverlay"));
			Shoot(3.2f);
			Host.Run(10);
		}
		Assert.True(Shown("EndgameOverlay"));
	}

	[Fact]
	public void BackKeyShowsTheExitOverlayAndPausesAgainResumesAndConfirmSendsTheScoreAndGoesToTheMenu()
	{
		Match(MatchInfo.MatchType.FreeKick);
		// The back key pauses by setting timeScale to 0 and a second press resumes at 1; leaving
		// by confirm logs the goals as a score event and leaves time running at 1.
		Run("key escape");
		Assert.True(Shown("ExitOverlay"));
		Assert.Equal(0f, Time.timeScale);
		Run("key escape");
		Assert.False(Shown("ExitOverlay"));
		Assert.Equal(1f, Time.timeScale);
		Run("click BackToMainAction", "click BackToMainConfirmAction", "wait 1");
		Assert.Equal("MainMenu", Scene);
		Assert.Contains("event: Score / Goals / 0", Log);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ResetConfirmedStartsTheMatchAgainFromZero()
	{
		Match(MatchInfo.MatchType.FreeKick);
		Shoot(3.2f);
		Host.Run(2);
		GameObject gc = Find("GameController");
		Run("click ResetAction");
		Assert.True(Shown("ResetOverlay"));
		Run("click ResetMatchConfirmation", "wait 1");
		Assert.Equal("GameScene", Scene);
		Assert.NotSame(gc, Find("GameController"));
		Assert.Equal("0", Text("Goals"));
		Assert.Equal(0, Global.matchInfo.TotalBalls());
	}

	[Fact]
	public void CashShopFromTheMatchLeavesWithoutAdOrRatingAndItsButtonGoesOnceBought()
	{
		Match(MatchInfo.MatchType.FreeKick);
		// A second match: leaving it another way would open the rating dialog.
		Open();
		Run("click GoToCashShopAction");
		Assert.True(Shown("CashShopOverlay"));
		Run("click GoToCashShopConfirmAction", "wait 2");
		Assert.Equal("CashShopScene", Scene);
		Assert.False(RatingAndroid.dialogOpen);
		Assert.False(AdMobAndroid.bannerShown);
		Assert.Equal(1, AdMobAndroid.interstitialsShown);
		Unibiller.paidForTesting = true;
		Run("click DisableAdsButton");
		Open();
		Assert.False(Tappable("GoToCashShopAction"));
	}

	[Fact]
	public void HelpHidesAndIsRememberedAndUpgradeOpensTheShop()
	{
		Match(MatchInfo.MatchType.FreeKick);
		Assert.True(Shown("HelpOverlay"));
		Run("click HideHelpAction");
		Assert.False(Shown("HelpOverlay"));
		Open();
		// Hiding the help sticks across a reload and, since Launch resets statics, is kept in
		// PlayerPrefs.
		Assert.False(Shown("HelpOverlay"));
		Launch();
		Match(MatchInfo.MatchType.FreeKick);
		Assert.False(Shown("HelpOverlay"));
		Run("click UpgradeAction");
		Assert.True(Shown("UpgradeOverlay"));
		Run("click GoToUpgradeConfirmation", "wait 1");
		Assert.Equal("ShopScene", Scene);
	}

	[Fact]
	public void ReplayShowsTheLastShotAgainAtHalfSpeedThroughTheReplayCamera()
	{
		Match(MatchInfo.MatchType.FreeKick);
		Assert.False(Tappable("ReplayLast"));
		Vector3 spot = Ball.position;
		Shoot(2.5f);
		Host.Run(1.5f);
		Vector3 shot = Ball.position;
		Host.Run(2.5f);
		int n = Log.Length;
		// Replay runs at half speed through the replay camera with the main camera off; it doesn't
		// run the keeper, which logs nothing, and StopReplay restores speed, camera and the ball's
		// spot.
		Run("click ReplayLast");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(Find("ReplayCam").GetComponent<Camera>().enabled);
		Assert.False(Find("Main Camera").GetComponent<Camera>().enabled);
		// Fired 2 s (4 s real) after the tap: 1.5 s into its flight it is where the shot was.
		Host.Run(7);
		Assert.InRange((Ball.position - shot).magnitude, 0, 0.3f);
		Assert.Equal("1", Text("Goals"));
		Assert.DoesNotContain("Keeper", Log.Substring(n));
		Run("click StopReplay");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Find("Main Camera").GetComponent<Camera>().enabled);
		Assert.Equal(spot, Ball.position);
	}

	void Leave() => Run("key escape", "click BackToMainConfirmAction", "wait 2");

	[Fact]
	public void LeavingTheMatchGivesBannerRatingOrInterstitialByLaunchAndMatchesPlayed()
	{
		Match(MatchInfo.MatchType.FreeKick);
		// On the first launch the first leave shows the banner and the second opens the rating
		// dialog; Later then raises the interstitial count from 1 to 2.
		Leave();
		Assert.True(AdMobAndroid.bannerShown);
		Assert.False(RatingAndroid.dialogOpen);
		Open();
		Leave();
		Assert.True(RatingAndroid.dialogOpen);
		Assert.Equal(1, AdMobAndroid.interstitialsShown);
		Run("rate Later");
		Assert.Equal(2, AdMobAndroid.interstitialsShown);
		// Boot counts launches in PlayerPrefs, so this is launch 2, where the dialog opens on the
		// first leave; Rate stores RaterShown = 1, and the next leave no longer opens the dialog.
		Launch();
		Match(MatchInfo.MatchType.FreeKick);
		Leave();
		Assert.True(RatingAndroid.dialogOpen);
		Run("rate Rate");
		Assert.Equal(1, PlayerPrefs.GetInt("RaterShown"));
		Open();
		Leave();
		Assert.False(RatingAndroid.dialogOpen);
		Assert.Equal(2, AdMobAndroid.interstitialsShown);
	}

	[Fact]
	public void FingerHintShowsOnTheFirstMatchOnly()
	{
		Match(MatchInfo.MatchType.FreeKick);
		Assert.True(Shown("Finger"));
		Host.Run(3);
		Assert.False(Shown("Finger"));
		Open();
		Assert.False(Shown("Finger"));
	}

	[Fact]
	public void DraggingTheCameraHandleByMouseOrTouchTurnsTheCamera()
	{
		Match(MatchInfo.MatchType.FreeKick);
		GameObject handle = Find("CameraHandle");
		Vector3 p = Screen("CameraHandle");
		Input.mousePosition = p;
		handle.SendMessage("OnMouseDown");
		Input.mousePosition = p + new Vector3(40, 0, 0);
		Host.Frame();
		handle.SendMessage("OnMouseUp");
		// The handle turns the camera a degree per pixel: 40 px right gives 40° of yaw.
		Assert.Equal(40f, Anchor.rotation.eulerAngles.y, 1);
		// The last touch of a drag is its release, so the turn falls a step short of 30°.
		Run("drag CameraHandle -30 0 0.3");
		Assert.InRange(Anchor.rotation.eulerAngles.y, 10f, 12f);
	}

	[Fact]
	public void EachFingerKeepsToTheObjectItFirstHitAndPurgeReleasesThemAll()
	{
		Match(MatchInfo.MatchType.FreeKick);
		Vector3 spot = Ball.position, h = Screen("CameraHandle"), s = new Vector3(640, 144, 0);
		Color idle = Find("CameraHandle").renderer.material.color;
		// Finger 0 starts on the handle and finger 1 on the swipe area; finger 1 then crosses the
		// handle but stays with the swipe area, so the yaw is finger 0's 20 px alone.
		Touches((0, h, TouchPhase.Began), (1, s, TouchPhase.Began));
		Touches((0, h + new Vector3(20, 0, 0), TouchPhase.Moved), (1, h, TouchPhase.Moved));
		Assert.Equal(20f, Anchor.rotation.eulerAngles.y, 1);
		Assert.NotEqual(idle, Find("CameraHandle").renderer.material.color);
		Find("TouchController").GetComponent<MTouchSCamController>().Purge();
		Host.Frame();
		Assert.Equal(idle, Find("CameraHandle").renderer.material.color);
		// The swipe area's release fired the ball.
		Host.Run(1);
		Assert.NotEqual(spot, Ball.position);
	}
}
