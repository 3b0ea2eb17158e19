/*
 * Shows the goal splash, then 0.2 s later shakes the main camera for half a second.
 */
using UnityEngine;

public class GoalSplashController : SplashController {

	public override void PlaySplash() {
		base.PlaySplash();
		Invoke("CamShake", 0.2f);
	}

	private void CamShake() {
		iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);
	}
}
