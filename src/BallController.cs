/*
 * Drives a ball's Rigidbody through setup, shot and reset. Fire turns a swipe vector and its
 * duration into a direction with CreateShotInfo and applies it in FireAfterDelay, either at once
 * or, for ball 1, after a delay that depends on the match type. While the ball is fired,
 * FixedUpdate adds up the distance travelled and applies any spin force. BallReset returns the
 * ball to rest, but only once isSetupPhase is false.
 */
using UnityEngine;

public class BallController : MonoBehaviour {
	protected bool isSpinning = false;
	public bool isFired = false;
	public bool isFlat = false;
	public bool isStopping = false;
	protected Vector3 spinForce;
	protected Vector3 windForce;
	protected Vector3 initialPosition;
	private float spinStart;
	private float distanceTravelled = 0.0f;
	private MatchInfo matchInfo;
	public Vector3 initialScale;
	protected bool settingVisible = true;
	public bool isSetupPhase = true;
    private Vector3 dir;

	void Start() {
		// Rest position and scale recorded here are what BallReset and Reset restore.
		initialPosition = transform.position;
		initialScale = transform.localScale;
        rigidbody.Sleep();
	}

	protected void FixedUpdate() {
		if(isFired) {
			// Distance travelled is integrated from velocity on each physics step.
			Vector3 moveBy = rigidbody.velocity * Time.fixedDeltaTime;
			distanceTravelled += moveBy.magnitude;
			// Spin acts once travelled distance passes spinStart and switches off past twice
			// spinStart.
			if(isSpinning && distanceTravelled > spinStart) {
                rigidbody.AddForce(spinForce * Time.fixedDeltaTime / 5, ForceMode.VelocityChange);
				if(distanceTravelled > spinStart * 2) {
					isSpinning = false;
				}
			}
		}
	}

	protected void OnCollisionEnter(Collision collision) {
		// Any collision ends spin unless the ball is flat.
		if(isFired && !isFlat) {
			isSpinning = false;
		}
	}

	public void ReadyToFire(bool r) {
		// ReadyToFire(true) leaves the setup phase, which BallReset requires before it resets
		// anything.
		isSetupPhase = !r;
	}

	/// <summary>
	/// Example: swipe (0,170) taken in 0.4 s gives (0,60,300), normalized to about (0,0.196,0.981),
	/// then times 1.3 and times 220 outside penalties, so about (0,56,281).
	/// </summary>
	protected Vector3 CreateShotInfo(float launchVectorX, float launchVectorY, float launchTime) {
		float mLength = Mathf.Sqrt(launchVectorX * launchVectorX + launchVectorY * launchVectorY);
		// The horizontal part is the swipe's x share of its length, scaled to at most 150.
		float x = (launchVectorX / mLength) * 150;
		// Height is 0 up to a swipe y of 70 and reaches its cap of 102 at a swipe y of 240.
		float y = 0.6f * Mathf.Clamp( launchVectorY - 70, 0.0f, 170.0f );
		float z = 1.0f * 300;
		Vector3 dir = new Vector3(x, y, z);
		dir = dir/dir.magnitude;
		// Slower swipes give weaker shots: 0.4 s scales by 1.3 and 1 s by 1.0.
		dir = dir*(1.50f - (launchTime)/2);
        // Falls back to a debug match when none is set up; FireAfterDelay reads the matchInfo
        // chosen here.
        if(Global.matchInfo == null) {
			matchInfo = Global.DebugMatch();	
		} else {
			matchInfo = Global.matchInfo;	
		}
		if(matchInfo.matchType == MatchInfo.MatchType.Penalty){
			dir *= 320;		
		} else {
			dir *= 220;	
		}
		return dir;
	}

    /// <summary>
    /// Penalties get 5% of dir as an instant velocity change. Other matches apply dir as a one-off
    /// ForceMode.Force push, with y and z cut to 60% and clamped (y 0 to 220, z 0.6 to 220). A
    /// random torque adds tumble in both cases.
    /// </summary>
    private void FireAfterDelay() {
        if (matchInfo.matchType == MatchInfo.MatchType.Penalty) {
            rigidbody.AddForce(dir * 0.05f, ForceMode.VelocityChange);
        } else {
            rigidbody.AddForce(new Vector3(dir.x, Mathf.Clamp(dir.y * 0.6f, 0, 220), Mathf.Clamp(dir.z * 0.6f, 0.6f, 220)), ForceMode.Force);
        }
        rigidbody.AddTorque(Random.insideUnitSphere * 500);
    }

    public void Fire(Vector2 swipeVector, float timeTaken, int ball) {
        isFired = true;
        isSetupPhase = false;
        settingVisible = false;

        dir = CreateShotInfo(swipeVector.x, swipeVector.y, timeTaken);
        // Ball 1 waits 2 s in penalties and 0.5 s otherwise, and any other ball number fires at
        // once; dir is kept in a field because the Invoke call passes no arguments.
        if (ball == 1) {
            if (matchInfo.matchType == MatchInfo.MatchType.Penalty) {
                Invoke("FireAfterDelay", 2f);
            } else {
                Invoke("FireAfterDelay", 0.5f);
            }
        } else {
            FireAfterDelay();
        }
    }

	/// <summary>
	/// Does nothing while isSetupPhase is true.
	/// </summary>
	public void BallReset(Vector3 toPos) {
		if(!isSetupPhase) {
			transform.position = toPos;
			Reset();
		}
	}

	public void BallReset() {
        if (!isSetupPhase) {
			transform.position = initialPosition;
			Reset();
		}
	}

	/// <summary>
	/// Besides clearing motion and the shot flags, this restores normal time scale, unparents the
	/// ball, re-enables its collider and physics, and then puts the body to sleep until the next
	/// shot.
	/// </summary>
	private void Reset() {
		Time.timeScale = 1.0f;
        collider.enabled = true;
        transform.parent = null;
		transform.localScale = initialScale;
        rigidbody.isKinematic = false;

        transform.rotation = Quaternion.identity;
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        isSpinning = false;
		isSetupPhase = true;
		isFired = false;
		isStopping = false;
		distanceTravelled = 0.0f;
        rigidbody.Sleep();
	}

	public bool HasMovedForward() {
		return transform.position.z > initialPosition.z;
	}

	public bool HasMovedForwardFrom(Vector3 fromPos) {
		return transform.position.z > fromPos.z;
	}

	public void Explode() {
        rigidbody.Sleep();
	}

    /// <summary>
    /// Multiplies the reciprocal local scales of all ancestors: a parent scaled 2 under a
    /// grandparent scaled 4 gives 0.125 on that axis.
    /// </summary>
    Vector3 GetParentScale() {
        Vector3 scale = Vector3.one;

        Transform tmp = null;
        if(transform.parent) {
            tmp = transform.parent;
        }
        while(tmp) {
            scale.x *= 1 / tmp.localScale.x;
            scale.y *= 1 / tmp.localScale.y;
            scale.z *= 1 / tmp.localScale.z;
            if(tmp.parent) {
                tmp = tmp.parent;
            } else {
                tmp = null;   
            }
            
        }
        return scale;
    }

    /// <summary>
    /// Divides out ancestor scales so the world size matches globalScale; a target of 1 under a
    /// parent scaled 2 gives a localScale of 0.5.
    /// </summary>
    public void SetScale(Vector3 globalScale) {
        Vector3 parentScale = GetParentScale();
        transform.localScale = new Vector3(globalScale.x * parentScale.x, globalScale.y * parentScale.y, globalScale.z * parentScale.z);
    }

    private void Brake() {
        rigidbody.isKinematic = true;
        rigidbody.isKinematic = false;
    }
}
