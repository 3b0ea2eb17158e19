/*
 * Shows in its TextMesh the seconds elapsed since Count(true); Count(false) leaves the last shown
 * value frozen.
 */
using UnityEngine;

public class Counter : MonoBehaviour {
	private float time;
	private TextMesh tm;
	private bool count = false;
	
	void Awake() {
		tm = GetComponent<TextMesh>();
	}
	
	void Update() {
		if(count) {
			tm.text = "" + (Time.time - time); 	
		}
	}
	
	public void Count(bool en) {
		if(en) {
			time = Time.time;
			tm.text = "0";
		}
		count = en;
	}
}
