using UnityEngine;

/// <summary>
/// The goalkeeper: dives toward the simulation ball's goal-line crossing within its reach and
/// reports hits from its hands and body (KeeperCollisionFeedback on its children).
/// </summary>
public class KeeperController : MonoBehaviour {

	public Transform ball;
	public SimulationBallController sim;
	public bool gotHitByBall = false;
	public float reach = 2.0f;
	public float jump = 1.0f;
	public float handsHeight = 1.3f;
	public float quickestDive = 0.3f;
	public float slowestDive = 1.0f;

	private Vector3 startPos;
	private GameController gc;

	void Awake() {
		startPos = transform.position;
	}

	void Start() {
		gc = FindObjectsOfType(typeof(GameController))[0] as GameController;
	}

	/// <summary>
	/// flightTime is the simulation's flight duration, or a launch time when it has not crossed
	/// yet; either way the dive takes between quickestDive and slowestDive.
	/// </summary>
	public void MoveToShotPosition(float flightTime) {
		Vector3 cross = sim.GetCrossPoint();
		Vector3 target = new Vector3(Mathf.Clamp(cross.x, startPos.x - reach, startPos.x + reach),
		                             Mathf.Clamp(cross.y - handsHeight, startPos.y, startPos.y + jump),
		                             transform.position.z);
		iTween.MoveTo(gameObject, target, Mathf.Clamp(flightTime, quickestDive, slowestDive));
	}

	public void Reset(bool immediate) {
		iTween.Stop(gameObject);
		if(immediate) {
			transform.position = startPos;
		} else {
			iTween.MoveTo(gameObject, startPos, 0.5f);
		}
		gotHitByBall = false;
	}

	public void Collided(bool caught) {
		gotHitByBall = true;
		Debug.Log(caught ? "Keeper: caught" : "Keeper: parried");
		gc.ballDefendSound.Play();
		gc.BallHitKeeper();
	}
}
