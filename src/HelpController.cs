/*
 * Help screen with two pages, shown by negating the local z of two panes. NextPageAction is called
 * by name from buttons, and Escape fades back to the main menu.
 */
using UnityEngine;

public class HelpController : MonoBehaviour
{
	public Transform[] panes;

	public TextMesh tm;

	/// <summary>
	/// Only ever 1 or 2; NextPageAction switches between them.
	/// </summary>
	private int currentPage = 1;

	private int maxPages = 2;

	private SceneFade fader;

	private void Awake()
	{
		fader = GetComponent<SceneFade>();
	}

	private void Start ()
	{
		tm.text = currentPage + "/" + maxPages;
	}

	private void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackToMainAction();
		}
	}

	/// <summary>
	/// Pages 1 and 2 toggle by flipping panes 0 and 1 together.
	/// </summary>
	private void NextPageAction()
	{
		if (currentPage == 1)
		{
			Helper.FlipLocalCoord(panes[0], "z");
			Helper.FlipLocalCoord(panes[1], "z");
			currentPage = 2;
		}
		else
		{
			Helper.FlipLocalCoord(panes[1], "z");
			Helper.FlipLocalCoord(panes[0], "z");
			currentPage = 1;
		}
		// Shows "2/2" after moving from page 1.
		tm.text = currentPage + "/" + maxPages;
	}

	private void BackToMainAction()
	{
		fader.FadeOutAndLoad("MainMenu");
	}
}
