using UnityEngine;

public class TieTextController : MonoBehaviour {

	public TextMesh text;

	public void PlayTie(int maxBalls) {
		text.text = "TIE! Playing to " + maxBalls + " balls";
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x, p.y, Mathf.Abs(p.z));
		Invoke("Hide", 2f);
	}

	private void Hide() {
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x, p.y, -Mathf.Abs(p.z));
	}
}
