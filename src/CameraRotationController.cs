/*
 * Lets the player aim by dragging with the mouse or a touch. The drag offset from the press point
 * sets angleX and angleY, which rotate the anchor and this object. Awake captures the starting
 * camera and anchor poses. MoveOnShot tweens the anchor one unit and the camera three units
 * forward in z over distance/4 seconds. Reset stops those tweens and either snaps back or tweens
 * back over one second; outside penalty matches the camera returns one unit further forward. The
 * material is tinted while pressed.
 */
using UnityEngine;

public class CameraRotationController : MonoBehaviour {
	protected bool isHeld = false;
	protected Vector2 mousePos;
	protected float angleX = 0;
	protected float angleY = 0;
	/// <summary>
	/// Set only by ChangeAnchorPos; MoveOnShot's tweens last distance/4 seconds, so a distance of
	/// 20 takes 5 s.
	/// </summary>
	protected float distance;
	public Transform rotatedCamera;
	protected Vector3 initialPos;
	protected Vector3 endPos;
	public Transform anchor;
	protected Vector3 initialAnchorPos;
	protected Vector3 shotAnchorPos;
	protected Vector3 currentRot;
	protected float initialWorldPosZ;
	protected Color baseColor;
    private Quaternion initialRotation;
    private MatchInfo matchInfo;

	void Awake() {
        initialPos = rotatedCamera.localPosition;
        endPos = initialPos;
        endPos.z += 3;

        initialAnchorPos = anchor.position;
        shotAnchorPos = initialAnchorPos;
        shotAnchorPos.z += 1;

        currentRot = anchor.rotation.eulerAngles;
        angleX = currentRot.x;
        angleY = currentRot.y;
        initialRotation = transform.localRotation;
	}

	void Start() {
		baseColor = renderer.material.color;
	}

	void Update() {
		if(isHeld) {
			float dy = Input.mousePosition.y-mousePos.y;
			// Offsets over 180 are lowered by 360 and then clamped to ±45; angleX takes the
			// negative, so dragging up gives a negative pitch.
			if(dy > 180){
				dy -= 360;
			}
			dy = Mathf.Clamp(dy, -45, 45);
			angleX =- dy;
			
			float dx = (Input.mousePosition.x-mousePos.x);
			dx = Mathf.Clamp(dx, -70, 70);
			angleY = dx;

			// Pitches between 0 and 180 reach the anchor in full, and others are divided by 9:
			// angleX 30 pitches it 30, while -45 gives only -5.
			anchor.rotation = Quaternion.Euler(angleX > 0 && angleX < 180 ? angleX : angleX/9, angleY, 0);
			// This object turns relative to its Awake rotation, with the yaw mirrored.
			transform.localRotation = initialRotation * Quaternion.Euler(angleX, -angleY, 0);			
		}
	}

	/// <summary>
	/// Copies an outside rotation with roll dropped and rewrites the angles into the -180..180
	/// range that drags use, so a stored x of 350 becomes -10.
	/// </summary>
	public void ChangeRotation(Quaternion newRot) {
		Vector3 angles = newRot.eulerAngles;
		angles.z = 0;
		anchor.rotation = Quaternion.Euler(angles);
		currentRot = angles;
		angleX = currentRot.x;
		if(angleX > 180){
				angleX -= 360;
		}
		angleY = currentRot.y;
		if(angleY > 180) {
				angleY -= 360;
		}
	}

    /// <summary>
    /// The new position is also where Reset returns the anchor.
    /// </summary>
    public void ChangeAnchorPos(Vector3 newPos, float distanceFromGoal) {
        initialAnchorPos = newPos;
        anchor.position = newPos;
        distance = distanceFromGoal;
	}

	public void MoveOnShot() {
		iTween.MoveTo(anchor.gameObject, iTween.Hash("position", shotAnchorPos, "time", distance/4, 
						"easetype", iTween.EaseType.easeOutCubic, "space", "world"));
		iTween.MoveTo(rotatedCamera.gameObject, iTween.Hash("position", endPos, "time", distance/4, 
						"easetype", iTween.EaseType.easeOutCubic, "space", "world", "islocal", true));
	}

    public void Reset(bool immediate) {
        // Running MoveOnShot tweens are stopped first so they do not keep moving the objects
        // during the reset.
        iTween.Stop(rotatedCamera.gameObject);
        iTween.Stop(anchor.gameObject);
        if(immediate) {
            anchor.position = initialAnchorPos;
            rotatedCamera.localPosition = initialPos;
        } else {
            Invoke("SmoothReset", 0.01f);
        }
    }

	 private void SmoothReset() {
        iTween.MoveTo(anchor.gameObject, iTween.Hash("position", initialAnchorPos, "time", 1, 
                        "easetype", iTween.EaseType.easeOutCubic, "space", "world"));
        // Falls back to the debug match, as BallController does, when no match is set.
        if(Global.matchInfo == null) {
            matchInfo = Global.DebugMatch();	
        } else {
            matchInfo = Global.matchInfo;	
        }
        if(matchInfo.matchType == MatchInfo.MatchType.Penalty) {
            iTween.MoveTo(rotatedCamera.gameObject, iTween.Hash("position", initialPos, "time", 1, "easetype", 
                            iTween.EaseType.easeOutCubic, "space", "world", "islocal", true));
        } else {
            // Outside penalties the camera settles one unit forward of its starting z.
            iTween.MoveTo(rotatedCamera.gameObject, iTween.Hash("position", new Vector3(initialPos.x, initialPos.y, initialPos.z+1), "time", 1, "easetype", 
                            iTween.EaseType.easeOutCubic, "space", "world", "islocal", true));
        }
    }
	
		void OnMouseDown(){
				mousePos = Input.mousePosition;
				// The press point is shifted by the current angles so the first drag frame
				// reproduces them: with angleY 20, a press at x 500 stores 480, and x 500 next
				// frame gives dx 20.
				mousePos.x -= angleY;
				mousePos.y += angleX;
				renderer.material.color = new Color(1f, 1f, 0.7f, 0.7f);
				isHeld = true;
		}
		
		void OnMouseUp() {
				renderer.material.color = baseColor;
				isHeld =false;
		}

		/// <summary>
		/// Touch version of OnMouseDown; it leaves isHeld false because OnTouchMove applies the
		/// rotation itself and Update only acts while held.
		/// </summary>
		void OnTouchDown(Vector2 initPos) {
				mousePos = initPos;
				mousePos.x -= angleY;
				mousePos.y += angleX;
				renderer.material.color = new Color(1f, 1f, 0.7f, 0.7f);
		}

		void OnTouchMove(Vector2 currPos) {
			float dy = currPos.y-mousePos.y;
			if(dy > 180){
				dy -= 360;
			}
			dy = Mathf.Clamp(dy, -45, 45);
			angleX =- dy;
			
			float dx = (currPos.x-mousePos.x);
			dx = Mathf.Clamp(dx, -70, 70);
			angleY = dx;

			anchor.rotation = Quaternion.Euler(angleX > 0 && angleX < 180 ? angleX : angleX/9, angleY, 0);
			transform.localRotation = initialRotation * Quaternion.Euler(angleX, -angleY, 0);			
		}

		void OnTouchUp() {
			renderer.material.color = baseColor;
		}
}
