using UnityEngine;

/// <summary>
/// The swipe hint: a finger shown in front of the camera making an upward swipe, hidden after 3 s.
/// </summary>
public class PaluchControler : MonoBehaviour {

	private Vector3 startPos;

	public void FingerOn() {
		startPos = transform.localPosition;
		Helper.SetShown(transform, true);
		iTween.MoveBy(gameObject, iTween.Hash("y", 0.5f, "time", 1f, "easetype", iTween.EaseType.easeOutCubic));
		Invoke("FingerOff", 3f);
	}

	private void FingerOff() {
		iTween.Stop(gameObject);
		transform.localPosition = startPos;
		Helper.SetShown(transform, false);
	}
}
