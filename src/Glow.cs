using UnityEngine;

/// <summary>
/// Colour swings between colorStart and colorEnd with period 2*duration.
/// </summary>
public class Glow : MonoBehaviour {

	public Color colorStart = Color.red;
	public Color colorEnd = Color.green;
	public float duration = 1.0F;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// With duration 1, time 1.5 gives lerp 0.5.
		float lerp = Mathf.PingPong(Time.time, duration) / duration;
		renderer.material.color = Color.Lerp(colorStart, colorEnd, lerp);
	}
}
