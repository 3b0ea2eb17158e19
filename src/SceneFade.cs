using UnityEngine;

/// <summary>
/// Fades the screen out through the cover quad, when there is one, then loads the level.
/// </summary>
public class SceneFade : MonoBehaviour
{
	public float fadeTime = 0.5f;

	/// <summary>
	/// Optional full-screen black quad in front of the camera.
	/// </summary>
	public Renderer cover;

	private string level;

	public void FadeOutAndLoad(string level)
	{
		// Only the first call counts; taps while fading are ignored.
		if (this.level != null)
		{
			return;
		}
		this.level = level;
		if (cover)
		{
			iTween.FadeTo(cover.gameObject, 1f, fadeTime);
		}
		Invoke("Load", fadeTime);
	}

	private void Load()
	{
		Application.LoadLevel(level);
	}
}
