using UnityEngine;

public class RewardPopup : MonoBehaviour {

	Camera cam;
	public TextMesh tm;
	
	/// <summary>
	/// Picks the first orthographic camera, or the first camera when none is orthographic. The
	/// popup becomes its child, placed just past the near plane and scaled by its size.
	/// </summary>
	void Awake(){
		Camera[] cams = FindObjectsOfType(typeof(Camera)) as Camera[];
		foreach (Camera c in cams) {
			if (c.isOrthoGraphic) {
				cam = c;
				break;
			}
		}
		if (!cam) cam = cams[0];
		transform.parent = cam.transform;
		transform.localPosition = new Vector3(0, 0, cam.nearClipPlane+0.0005f);
		transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		transform.localScale = new Vector3(cam.orthographicSize, cam.orthographicSize, 1);
		gameObject.layer = cam.gameObject.layer;
	}
	
	// Use this for initialization
	void Start () {
		enabled = false;
	}
	
	public void SetText(string str, float distance){
		tm.text = str;
		// The distance pushes the popup further from the camera, past the near-plane offset.
		transform.localPosition = new Vector3(0, 0, cam.nearClipPlane+0.0005f+distance); 
	}
	
	void OnMouseDown(){
		// Restores normal game speed before removing the popup.
		Time.timeScale = 1.0f;
		DestroyImmediate(gameObject);
	}
}
