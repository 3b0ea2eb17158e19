/*
 * Plays the first found GameController's ballGateSound whenever the assigned ball transform
 * collides with this object.
 */
using UnityEngine;

public class GateCollisionFeedback : MonoBehaviour {

	private GameController gc;
	public Transform ball;

	void Awake () {
		gc = FindObjectsOfType(typeof(GameController))[0] as GameController;
	}

	void Start () {
	
	}

	void Update () {
	
	}

	void OnCollisionEnter(Collision collision){
		if(collision.transform == ball){
			gc.ballGateSound.Play();
		}
	}
}
