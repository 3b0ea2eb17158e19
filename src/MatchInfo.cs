/// <summary>
/// One match: its type, the two nations and the counts of the player's balls and the opponent's goals.
/// </summary>
public class MatchInfo
{
	public enum MatchType
	{
		FreeKick,
		Penalty,
		OneHitChallenge,
		TimeAttackChallenge
	}

	public MatchType matchType;
	public Nationality player;
	public Nationality opponent;
	public int ballsGoal;
	public int ballsMissed;
	public int ballsDefended;
	public int opponentGoals;

	/// <summary>
	/// Balls the player has taken so far.
	/// </summary>
	public int TotalBalls()
	{
		return ballsGoal + ballsMissed + ballsDefended;
	}

	/// <summary>
	/// Called by GameController when the match ends; nothing is kept for it.
	/// </summary>
	public void FinishMatch()
	{
	}

	public void ResetMatch()
	{
		ballsGoal = ballsMissed = ballsDefended = opponentGoals = 0;
	}
}
