using UnityEngine;

/// <summary>
/// Waits fadeTime, then loads the level.
/// </summary>
public class SceneFade : MonoBehaviour
{
	public float fadeTime = 0.5f;

	private string level;

	public void FadeOutAndLoad(string level)
	{
		// Only the first call counts; taps while fading are ignored.
		if (this.level != null)
		{
			return;
		}
		this.level = level;
		Invoke("Load", fadeTime);
	}

	private void Load()
	{
		Application.LoadLevel(level);
	}
}
