using UnityEngine;

/// <summary>
/// The end-of-match overlay with its continue button (a child); shown by making its local z positive.
/// </summary>
public class EndgameOverlayController : MonoBehaviour {

	public TextMesh title;
	public TextMesh score;

	public void PlayOverlay() {
		MatchInfo m = Global.matchInfo;
		Show(m.ballsGoal > m.opponentGoals ? "YOU WON!" : "YOU LOST!", m.ballsGoal + " : " + m.opponentGoals);
	}

	public void PlayOverlayOneHitChallenge() {
		Show("GAME OVER", "Goals: " + Global.matchInfo.ballsGoal);
	}

	public void PlayOverlayTimeAttackChallenge() {
		Show("TIME IS UP!", "Goals: " + Global.matchInfo.ballsGoal);
	}

	private void Show(string t, string s) {
		title.text = t;
		score.text = s;
		Helper.SetShown(transform, true);
	}
}
