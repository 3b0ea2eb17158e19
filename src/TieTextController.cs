/*
 * Shows the tie message with the new ball limit and hides it two seconds later.
 */
using UnityEngine;

public class TieTextController : MonoBehaviour {

	public TextMesh text;

	public void PlayTie(int maxBalls) {
		text.text = "TIE! Playing to " + maxBalls + " balls";
		Helper.SetShown(transform, true);
		Invoke("Hide", 2f);
	}

	private void Hide() {
		Helper.SetShown(transform, false);
	}
}
