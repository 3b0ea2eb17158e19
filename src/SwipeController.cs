using UnityEngine;

/// <summary>
/// A screen-wide collider taking a finger from MTouchSCamController; on release the swipe (pixels)
/// and its duration (seconds) go to GameController.KickAction.
/// </summary>
public class SwipeController : MonoBehaviour {

	private GameController gc;
	private Vector2 startPos;
	private Vector2 lastPos;
	private float startTime;

	void Start() {
		gc = FindObjectsOfType(typeof(GameController))[0] as GameController;
	}

	void OnTouchDown(Vector2 pos) {
		startPos = lastPos = pos;
		startTime = Time.time;
	}

	void OnTouchMove(Vector2 pos) {
		lastPos = pos;
	}

	void OnTouchUp() {
		gc.KickAction(lastPos - startPos, Time.time - startTime);
	}
}
