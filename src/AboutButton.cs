using UnityEngine;

/// <summary>
/// Any tap on this object or Escape returns to the main menu.
/// </summary>
public class AboutButton : MonoBehaviour
{
	private SceneFade fader;
	
	// Use this for initialization
	void Start ()
	{
		fader = GetComponent<SceneFade>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			fader.FadeOutAndLoad("MainMenu");
		}
	}

	private void OnMouseDown()
	{
		fader.FadeOutAndLoad("MainMenu");
	}
}
