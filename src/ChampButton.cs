/*
 * Relays clicks to the scene's ChampScreenController: it plays that controller's click sound, then
 * calls the method named by methodName on it with zero delay.
 */
using UnityEngine;

public class ChampButton : MonoBehaviour {

	public string methodName;
	
	private ChampScreenController control;
	private float initialX;
	
	void Start () {
		control = FindObjectsOfType(typeof(ChampScreenController))[0] as ChampScreenController;
		initialX = transform.localPosition.x;
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Puts the object back at the x recorded in Start, keeping its current y and z.
	/// </summary>
	void Reset(){
		transform.localPosition = new Vector3(initialX, transform.localPosition.y, transform.localPosition.z);
	}
	
	void OnMouseDown () {
		control.clickSound.Play();
		control.Invoke(methodName, 0f);
	}
}
