using UnityEngine;

/// <summary>
/// Trigger just behind the goal line between the posts: the match ball entering it is a goal.
/// </summary>
public class GoalTriggerFeedback : MonoBehaviour {

	private GameController gc;
	public Transform ball;

	void Awake () {
		gc = FindObjectsOfType(typeof(GameController))[0] as GameController;
	}

	void OnTriggerEnter(Collider other) {
		// Only the match ball counts; the simulation ball passes unnoticed.
		if(other.transform == ball) {
			gc.BallFinish(GameController.BallFinishType.Goal);
		}
	}
}
