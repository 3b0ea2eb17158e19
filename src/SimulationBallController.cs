using UnityEngine;

/// <summary>
/// An unseen copy of the match ball that flies the same shot at once; its trigger collider passes
/// through everything. It keeps the point where it crosses the goal line for the keeper.
/// </summary>
public class SimulationBallController : BallController {

	public float goalLineZ = 0f;
	public Vector3 crossPoint;
	public bool crossed = false;

	new protected void FixedUpdate() {
		base.FixedUpdate();
		if(isFired && !crossed && transform.position.z >= goalLineZ) {
			crossed = true;
			crossPoint = transform.position;
			(FindObjectsOfType(typeof(GameController))[0] as GameController).SimBallFinished();
		}
	}

	new public void BallReset() {
		base.BallReset();
		crossed = false;
	}

	/// <summary>
	/// The crossing point, or before the crossing its extrapolation from the current flight
	/// (z linear, y under gravity). A ball not moving forward gives its own position.
	/// </summary>
	public Vector3 GetCrossPoint() {
		if(crossed) {
			return crossPoint;
		}
		Vector3 p = transform.position;
		Vector3 v = rigidbody.velocity;
		if(v.z <= 0.01f) {
			return p;
		}
		float t = (goalLineZ - p.z) / v.z;
		return new Vector3(p.x + v.x * t, p.y + v.y * t + Physics.gravity.y / 2 * t * t, goalLineZ);
	}
}
