using UnityEngine;

/// <summary>
/// Spins each spinner about z at its own speed in degrees per second; speeds needs an entry for
/// every spinner.
/// </summary>
public class LoadingSpinner : MonoBehaviour {

	public Transform[] spinners;
	public float[] speeds;
	
	void Update () {
		for (int i=0; i < spinners.Length; i ++) {
			spinners[i].Rotate(0f, 0f, speeds[i] * Time.deltaTime);
		}
	}
}
