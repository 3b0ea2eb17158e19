/*
 * Each physics step pulls the hips toward this object with a force proportional to their distance,
 * like a spring.
 */
using UnityEngine;

public class Attractor : MonoBehaviour {
	public Rigidbody[] attractedBodies;
    public Rigidbody hips;
    public Rigidbody left;
    public Rigidbody right;
	public float strength = 600;
	private Vector3 distance;
	
	void Start() {
	}

	void Update() {

	}

	void FixedUpdate() {
        distance = transform.position - hips.position;
        hips.AddForce(distance * strength);

        distance = transform.position - left.position;
        // The left and right bodies get a quarter of the strength, 150 at the default 600.
        left.AddForce(distance * strength/4);

        distance = transform.position - right.position;
        right.AddForce(distance * strength/4);
	}
}
