/*
 * Trophy celebration played by PlaySplash. It flips the splash's z, then scales, spins and fades
 * the trophy in over 3 s, fades the texts in after 4 s, and after 3 s shakes the camera and starts
 * the particles.
 */
using UnityEngine;

public class WinnerSplash : MonoBehaviour
{
	public GameObject trophy;

	public ParticleSystem particles;

	public TextMesh[] tms;


	private void Awake ()
	{
		tms = GetComponentsInChildren<TextMesh>();
	}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void PlaySplash()
	{
		Helper.FlipLocalCoord(transform, "z");
		// ScaleFrom begins at five times the current scale and shrinks back to it.
		iTween.ScaleFrom(trophy, trophy.transform.localScale * 5, 3f);
		iTween.RotateBy(trophy, new Vector3(0,0,2), 3f);
		iTween.FadeFrom(trophy, 0f, 3f);
		foreach (TextMesh text in tms)
		{
			iTween.FadeFrom(text.gameObject, iTween.Hash("amount", 0f, "time", 1f, "delay", 4f));
		}
		Invoke("PartTwo", 3);
	}
	
	private void PartTwo()
	{
		iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 3f);
		particles.Play();
	}
}
