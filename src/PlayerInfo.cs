using UnityEngine;

/// <summary>
/// The player's profile: money and ball totals over all matches, kept in PlayerPrefs.
/// </summary>
public class PlayerInfo
{
	public int moneys;
	public int totalBallsGoal;
	public int totalBallsMissed;
	public int totalBallsDefended;

	public void Load()
	{
		moneys = PlayerPrefs.GetInt("Moneys", 0);
		totalBallsGoal = PlayerPrefs.GetInt("TotalBallsGoal", 0);
		totalBallsMissed = PlayerPrefs.GetInt("TotalBallsMissed", 0);
		totalBallsDefended = PlayerPrefs.GetInt("TotalBallsDefended", 0);
	}

	public void Save()
	{
		PlayerPrefs.SetInt("Moneys", moneys);
		PlayerPrefs.SetInt("TotalBallsGoal", totalBallsGoal);
		PlayerPrefs.SetInt("TotalBallsMissed", totalBallsMissed);
		PlayerPrefs.SetInt("TotalBallsDefended", totalBallsDefended);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Saves the profile and reports the goal total.
	/// </summary>
	public void SendScore()
	{
		Save();
		AnalyticsManager.ReportEvent("Score", "Goals", "" + totalBallsGoal);
	}
}
