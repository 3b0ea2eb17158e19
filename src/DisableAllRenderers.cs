/*
 * Debug overlay with three buttons acting on the GameObjects found at Start: hide every renderer,
 * show them again, or disable every collider. Objects created after Start are not in the list.
 */
using UnityEngine;

public class DisableAllRenderers : MonoBehaviour{
	private GameObject[] everything;
	
	void Start() {
		everything = FindObjectsOfType(typeof(GameObject)) as GameObject[];
	}
	
	void Update() {
		
	}
	
	void OnGUI() {
		if(GUI.Button(new Rect(0, 0, 60, 30), "RENOFF")) {
			foreach(GameObject go in everything) {
				if(go.renderer) {
					go.renderer.enabled = false;
				}
			}	
		}
		if(GUI.Button(new Rect(0, 30, 60, 30), "RENON")) {
			foreach(GameObject go in everything) {
				if(go.renderer) {
					go.renderer.enabled = enabled;
				}
			}
		}
		if(GUI.Button(new Rect(0, 60, 60, 30), "COLOFF")) {
			foreach(GameObject go in everything) {
				if(go.collider) {
					go.collider.enabled = false;
				}
			}	
		}
	}
}
