using UnityEngine;

/// <summary>
/// Game-wide state kept across scenes: the mode picked in the menu, the current match and
/// championship, the player's profile and the purchase flag.
/// </summary>
public static class Global
{
	public enum GameState
	{
		Normal,
		ChampBeingLoaded,
		ChampNew,
		FreeFree,
		FreePenalty,
		TimeAttackChallenge,
		OneHitChallenge
	}

	/// <summary>
	/// Set only by UpdateCashStatus from the store's purchase path; after a restart, Restore brings it back.
	/// </summary>
	public static bool purchaseDone;
	public static bool appstoreInit;
	public static bool startOver;
	public static int sceneAddCounter;
	public static int czyPalec;
	public static int jumpedToShopFromScene = -1;
	public static GameState gameState = GameState.Normal;
	public static MatchInfo matchInfo;
	public static ChampionshipInfo championship;
	public static PlayerInfo player = new PlayerInfo();

	/// <summary>
	/// Set by the country pick before StartNewChampionship; the first nation when nothing was picked.
	/// </summary>
	public static Nationality pickedNation;

	public static void Init()
	{
		player.Load();
	}

	public static void UpdateCashStatus(bool done)
	{
		purchaseDone = done;
	}

	public static bool CanLoadChampionship()
	{
		return PlayerPrefs.HasKey("ChampPhase");
	}

	public static ChampionshipInfo StartNewChampionship()
	{
		championship = new ChampionshipInfo(pickedNation != null ? pickedNation : Nationality.all[0]);
		return championship;
	}

	/// <summary>
	/// A free kick between the first two nations, for a match scene opened on its own.
	/// </summary>
	public static MatchInfo DebugMatch()
	{
		MatchInfo info = new MatchInfo();
		info.matchType = MatchInfo.MatchType.FreeKick;
		info.player = Nationality.all[0];
		info.opponent = Nationality.all[1];
		return info;
	}
}
