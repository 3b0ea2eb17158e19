using UnityEngine;

/// <summary>
/// Country pick: steps through Nationality.all; the pick starts a free or challenge match against
/// another nation, or in ChampNew is kept for the new championship and the play button slides in.
/// NationPickButton invokes the actions by name.
/// </summary>
public class NationPickController : MonoBehaviour
{
	public ChampNationSplash splash;

	public PickNationButton pickButton;

	private int current = 0;

	private SceneFade fader;

	private void Start()
	{
		AnalyticsManager.SendView("Country pick screen");
		fader = GetComponent<SceneFade>();
		ShowNation(0);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackAction();
		}
	}

	private void ShowNation(int index)
	{
		int count = Nationality.all.Length;
		current = (index + count) % count;
		splash.SetNation(Nationality.all[current]);
	}

	public void NextAction()
	{
		AnalyticsManager.ReportEvent("Country pick", "Next nation", string.Empty);
		ShowNation(current + 1);
	}

	public void PrevAction()
	{
		AnalyticsManager.ReportEvent("Country pick", "Previous nation", string.Empty);
		ShowNation(current - 1);
	}

	public void PickAction()
	{
		AnalyticsManager.ReportEvent("Country pick", "Pick " + Nationality.all[current].name, string.Empty);
		switch (Global.gameState)
		{
		case Global.GameState.FreeFree:
			StartMatch(MatchInfo.MatchType.FreeKick);
			break;
		case Global.GameState.FreePenalty:
			StartMatch(MatchInfo.MatchType.Penalty);
			break;
		case Global.GameState.TimeAttackChallenge:
			StartMatch(MatchInfo.MatchType.TimeAttackChallenge);
			break;
		case Global.GameState.OneHitChallenge:
			StartMatch(MatchInfo.MatchType.OneHitChallenge);
			break;
		case Global.GameState.ChampNew:
			// Global.StartNewChampionship reads the pick when ChampionshipScene opens.
			Global.pickedNation = Nationality.all[current];
			pickButton.Show();
			break;
		}
	}

	private void StartMatch(MatchInfo.MatchType type)
	{
		// Any nation but the pick: an offset of 1..count-1 from it.
		int count = Nationality.all.Length;
		MatchInfo info = new MatchInfo();
		info.matchType = type;
		info.player = Nationality.all[current];
		info.opponent = Nationality.all[(current + Random.Range(1, count)) % count];
		Global.matchInfo = info;
		fader.FadeOutAndLoad("GameScene");
	}

	public void BackAction()
	{
		AnalyticsManager.ReportEvent("Country pick", "Back action", string.Empty);
		fader.FadeOutAndLoad("MainMenu");
	}
}
