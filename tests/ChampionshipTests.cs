/*
 * Checks championships both through the scenes and on ChampionshipInfo itself. The scene tests
 * start one from the main menu and, instead of playing each match, write its goals into
 * Global.matchInfo and send BackToChampAction to the game controller, then read the screen through
 * texts, panel x positions, ladder nodes, line colours and the player marker. Champ reads the live
 * Global.championship on every use, and saving is checked through CanLoadChampionship and
 * PlayerPrefs, which outlast a return to the menu or a Launch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChampionshipTests : GameTest
{
	static ChampionshipInfo Champ => Global.championship;

	/// <summary>From the menu to a new championship's screen for Brazil, as the country pick opens it.</summary>
	void NewChampionship()
	{
		Boot();
		Run("click ChampAction", "wait 3", "click NewChampAction", "wait 1", "click PickAction", "wait 1.5", "click PlayButton", "wait 2");
	}

	/// <summary>Each pair (player's goals, opponent's) is a match: continue into it, then its end overlay's continue back to the screen.</summary>
	void Play(params int[] goals)
	{
		for (int i = 0; i < goals.Length; i += 2)
		{
			// Continue is tapped, 1.1 s apart, until the game scene is open but at most three
			// times; the first test shows the group screen needs two, one sliding in the
			// next-match panel and one starting the match.
			for (int k = 0; k < 3 && Scene != "GameScene"; k++) Run("click ContinueAction", "wait 1.1");
			Global.matchInfo.ballsGoal = goals[i];
			Global.matchInfo.opponentGoals = goals[i + 1];
			// The goals are set before BackToChampAction so that the return to the championship
			// screen counts them as this match's result; 2.2 s lets that screen load.
			Find("GameController").SendMessage("BackToChampAction");
			Run("wait 2.2");
		}
	}

	/// <summary>From the main menu as it opens to the saved championship's screen.</summary>
	void LoadSaved() => Run("wait 3.5", "click ChampAction", "wait 3", "click LoadChampAction", "wait 2.5");

	static float X(string name) => Find(name).transform.position.x;
	static ChampNode Node(string name) => Find(name).GetComponent<ChampNode>();
	static Color Link(string node) => Find(node).transform.Find("Line Out1").renderer.material.GetColor("_Emission");
	static bool IndicatorOn(string node) => Find("PlayerIndicator").transform.position == Find(node).transform.position;

	[Fact]
	public void NewChampionshipShowsTheGroupAndContinueStartsTheSavedMatch()
	{
		NewChampionship();
		Assert.Equal("Group " + Champ.groupName, Text("GroupName"));
		// Rows 1 to 4 list groupMembers in order with Brazil, the pick, in row 1, so the player is
		// groupMembers[0] and the shown opponent groupMembers[1].
		Assert.Equal(Champ.groupMembers.Select(n => n.name), Enumerable.Range(1, 4).Select(i => Text("Group" + i + "Name")));
		Assert.Equal("Brazil", Text("Group1Name"));
		Assert.Equal("0000", string.Concat(Enumerable.Range(1, 4).Select(i => Text("Points" + i))));
		Assert.Equal(Champ.groupMembers[1].name, Text("OpponentName"));
		Assert.Equal(0, X("GroupPanel"));
		// The first continue slides the group panel to x = -15 and the next-match panel to 0; the
		// championship becomes loadable only when the second continue opens the match.
		Run("click ContinueAction", "wait 1.1");
		Assert.Equal(0, X("NextMatchPanel"));
		Assert.Equal(-15, X("GroupPanel"));
		Assert.False(Global.CanLoadChampionship());
		Run("click ContinueAction", "wait 1");
		Assert.Equal("GameScene", Scene);
		Assert.True(Global.CanLoadChampionship());
		Assert.Equal(Champ.groupMembers[1], Global.matchInfo.opponent);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ThreeGroupWinsLeadToTheQuarterFinalLadderAndTheTieScore()
	{
		NewChampionship();
		Play(1, 0, 2, 1, 3, 0);
		Assert.Equal("Quarter-finals!", Text("LadderPhase"));
		Assert.Equal("9", Text("Points1"));
		Assert.Equal(0, X("GroupPanel"));
		for (int i = 0; i < 8; i++)
		{
			Assert.Equal(Champ.quarter[i], Node("Quarter" + i).nation);
			Assert.Equal(Champ.quarter[i].flagTextureName, Find("Quarter" + i + "Flag").renderer.material.mainTexture.name);
		}
		Assert.True(IndicatorOn("Quarter" + Champ.playerLadderPos));
		// Quarter pairs are neighbours 0-1, 2-3, 4-5 and 6-7, so flipping the low bit gives the
		// opponent: position 5 plays 5 ^ 1 = 4.
		Assert.Equal(Champ.quarter[Champ.playerLadderPos ^ 1].name, Text("OpponentName"));
		// Won one, lost one: 1 against currentRound 3 - roundsWon 1 - 1.
		Play(1, 0, 0, 1);
		Assert.Equal(0, X("LadderPanel"));
		Assert.Equal("1", Text("PlayerWins"));
		Assert.Equal("1", Text("OpponentWins"));
	}

	[Fact]
	public void SemiFinalsAndFinalThenALostTieEliminatesAndClearsTheSave()
	{
		NewChampionship();
		// Three group wins, then two quarter wins since a tie is first to two wins, put the player
		// in the semi-finals.
		Play(1, 0, 1, 0, 1, 0, 1, 0, 1, 0);
		Assert.Equal("Semi-finals!", Text("LadderPhase"));
		Assert.True(IndicatorOn("Semi" + Champ.playerLadderPos));
		int q = System.Array.IndexOf(Champ.quarter, Champ.playerNation);
		Assert.Equal(Color.green, Link("Quarter" + q));
		Assert.Equal(Color.red, Link("Quarter" + (q ^ 1)));
		Play(1, 0, 1, 0);
		Assert.Equal("Finals!", Text("LadderPhase"));
		Assert.True(IndicatorOn("Final" + Champ.playerLadderPos));
		Play(0, 1, 0, 1);
		Assert.True(Shown("EliminatedOverlay"));
		Assert.False(Tappable("ContinueAction"));
		Run("wait 1");
		Assert.Equal("MainMenu", Scene);
		Assert.False(Global.CanLoadChampionship());
	}

	[Fact]
	public void WonFinalShowsTheSummaryAndWinnerSplashAndPaysTheSavedPrize()
	{
		NewChampionship();
		// Nine 1-0 wins: three group matches, then two per tie in the quarter-finals, semi-finals
		// and final.
		Play(Enumerable.Repeat(new[] { 1, 0 }, 9).SelectMany(p => p).ToArray());
		Assert.Equal("Summary", Text("Stage"));
		Assert.Equal(Champ.playerNation, Node("Champion0").nation);
		Assert.True(IndicatorOn("Champion0"));
		Assert.Equal(10000, PlayerPrefs.GetInt("Moneys"));
		Assert.False(Global.CanLoadChampionship());
		Assert.False(Tappable("ContinueAction"));
		Run("wait 5.5");
		Assert.True(Shown("WinnerSplash"));
		Assert.Equal("flag_brazil", Find("WinnerFlag").renderer.material.mainTexture.name);
		Assert.True(Find("Fireworks").GetComponent<ParticleSystem>().isPlaying);
		// Finished: the back key leaves without asking.
		Run("key escape", "wait 1");
		Assert.Equal("MainMenu", Scene);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void BackAsksFirstThenSaveAndExitKeepsTheChampionshipAndExitClearsIt()
	{
		NewChampionship();
		Play(1, 0);
		Run("key escape");
		Assert.True(Shown("BackToMainConfirmation"));
		Run("click SaveAndExitAction", "wait 1");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("ChampRound"));
		LoadSaved();
		Run("click ToggleBackToMain");
		Assert.True(Shown("BackToMainConfirmation"));
		Run("click ExitAction", "wait 1");
		Assert.Equal("MainMenu", Scene);
		Assert.False(Global.CanLoadChampionship());
	}

	[Fact]
	public void SavedChampionshipLoadsAfterARestart()
	{
		NewChampionship();
		Play(1, 0);
		// Opening the second match saves the championship, as the first test shows; Launch then
		// resets every static and Boot starts again, so only PlayerPrefs carries the group, points
		// and next opponent over.
		Run("click ContinueAction", "wait 1.1", "click ContinueAction", "wait 1");
		Nationality[] group = Champ.groupMembers;
		Launch();
		Boot();
		LoadSaved();
		Assert.Equal("ChampionshipScene", Scene);
		Assert.Equal(group.Select(n => n.name), Enumerable.Range(1, 4).Select(i => Text("Group" + i + "Name")));
		Assert.Equal("3", Text("Points1"));
		Assert.Equal(group[2].name, Text("OpponentName"));
	}

	[Fact]
	public void DebugObjectAdvancesThePhaseAndMenuGuiSavesOrQuits()
	{
		NewChampionship();
		Run("click AdvancePhase", "gui Save and quit", "wait 0.1");
		Assert.Equal("MainMenu", Scene);
		LoadSaved();
		Assert.Equal("Quarter-finals!", Text("LadderPhase"));
		Run("gui Quit without saving", "wait 0.1");
		Assert.Equal("MainMenu", Scene);
		Assert.False(Global.CanLoadChampionship());
	}

	// ---- The rules, on ChampionshipInfo itself

	[Fact]
	public void GroupScoresThreeAWinAndSendsTheTopTwoToCrossedQuarterPairs()
	{
		Random.seed = 7;
		ChampionshipInfo c = new ChampionshipInfo(Nationality.all[5]);
		c.AdvancePhase(2, 1);
		Assert.Equal(new[] { 3, 0 }, c.groupScores.Take(2));
		c.AdvancePhase(0, 1);
		c.AdvancePhase(1, 0);
		Assert.Equal(6, c.groupScores[0]);
		// Ranks group rows by points; OrderByDescending is stable, so rows on equal points keep
		// their row order.
		int[] top = Enumerable.Range(0, 4).OrderByDescending(i => c.groupScores[i]).ToArray();
		// A1-B2, B1-A2, C1-D2, D1-C2
		int g = "ABCD".IndexOf(c.groupName);
		// Winner and runner-up go to crossed slots: for group B, g = 1, the winner takes slot 2
		// and the runner-up slot 1, facing A's runner-up at 3 and A's winner at 0.
		Assert.Equal(c.groupMembers[top[0]], c.quarter[new[] { 0, 2, 4, 6 }[g]]);
		Assert.Equal(c.groupMembers[top[1]], c.quarter[new[] { 3, 1, 7, 5 }[g]]);
		Assert.Equal(2, c.quarter.Intersect(c.groupMembers).Count());
		Assert.Equal(8, c.quarter.Distinct().Count());
		// The player, row 0, is out exactly when neither of the top two is row 0.
		Assert.Equal(top[0] != 0 && top[1] != 0, c.eliminated);
	}

	[Fact]
	public void KnockoutTieGoesToTheFirstToTwoWins()
	{
		ChampionshipInfo c = new ChampionshipInfo(Nationality.all[0]);
		c.AdvancePhase();
		int pos = c.playerLadderPos;
		Assert.Equal(c.quarter[pos ^ 1], c.currentOpponent);
		c.AdvancePhase(1, 0);
		c.AdvancePhase(0, 1);
		// After a win and a loss the tie stands 1-1: round 3 is next and one round is won.
		Assert.Equal((ChampionshipInfo.ChampionshipPhase.Quarter, 3, 1), (c.phase, c.currentRound, c.roundsWon));
		c.AdvancePhase(1, 0);
		Assert.Equal((ChampionshipInfo.ChampionshipPhase.Semi, 1, 0), (c.phase, c.currentRound, c.roundsWon));
		// The second win takes the tie; the player moves up to semi slot pos / 2, e.g. from
		// quarter 5 to semi 2, facing semi 3.
		Assert.Equal(pos / 2, c.playerLadderPos);
		Assert.Equal(c.playerNation, c.semi[pos / 2]);
		Assert.Equal(c.semi[pos / 2 ^ 1], c.currentOpponent);
	}

	[Fact]
	public void LosingEveryGroupMatchOrTwoOfATieEliminates()
	{
		ChampionshipInfo c = new ChampionshipInfo(Nationality.all[0]);
		for (int i = 0; i < 3; i++) c.AdvancePhase(0, 1);
		Assert.True(c.eliminated);
		Assert.DoesNotContain(c.playerNation, c.quarter);
		c = new ChampionshipInfo(Nationality.all[0]);
		c.AdvancePhase();
		Nationality opponent = c.currentOpponent;
		c.AdvancePhase(0, 1);
		Assert.False(c.eliminated);
		c.AdvancePhase(0, 1);
		Assert.True(c.eliminated);
		// The opponent who knocked the player out fills the player's semi slot.
		Assert.Equal(opponent, c.semi[c.playerLadderPos]);
		// A result after elimination still moves the phase on to the semi-finals.
		c.AdvancePhase(1, 0);
		Assert.Equal(ChampionshipInfo.ChampionshipPhase.Semi, c.phase);
	}
}
