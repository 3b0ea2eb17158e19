/*
 * Runs the main menu: four button groups slide in and out while the bar spins and the title
 * changes. Buttons call its action methods by name, gated by readyForInput. That flag drops when a
 * roll starts and only returns when the last button of the new menu finishes, through Ready.
 * SwitchTo rolls the current menu out, picks another and rolls it in. The leaf actions set
 * Global.gameState and fade to a scene. Awake hides the load-championship button when no
 * championship can be loaded.
 */
using UnityEngine;

public class MMController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it refers to the last controller woken.
	/// </summary>
	public static MMController instance;
	public GameObject mainBar;
	public GameObject circle;
	public GameObject ball;
	public GameObject plane;

	public bool readyForInput;

	public bool canLoad;

	private string newTitleText;

	/// <summary>
	/// RollIn moves each button by -25 in x; RollOut moves it by -15 and Reset then returns it to
	/// its start x.
	/// </summary>
	private float menuOffset = -25f;

	private SceneFade fader;

	public AudioSource clickSound;

	public GameObject[] main;
	public GameObject[] freeMode;
	public GameObject[] champMode;
	public GameObject[] challengeMode;
	public GameObject[] currentMenu;

	public TextMesh title;

	public GameObject anim;


	private void Awake()
	{
		instance = this;
		Global.Init();
		Global.startOver = false;
		AnalyticsManager.SendView("Main menu screen");
		canLoad = Global.CanLoadChampionship();
		if (!canLoad)
		{
			// Only the collider and the renderers of direct children are turned off; foreach over
			// a Transform visits direct children only. LoadChampAction also checks canLoad.
			champMode[1].collider.enabled = false;
			foreach (Transform t in champMode[1].transform)
			{
				if(t.renderer)
				{
					t.renderer.enabled = false;
				}
			}
		}
		fader = GetComponentInChildren<SceneFade>();
		Global.championship = null;
	}


	// Use this for initialization
	void Start ()
	{
		// If the game has not started, the menu stays unrolled until something calls the public
		// StartRoll.
		if (Loading.gameStarted)
		{
			StartRoll();
		}
	}

	
	public void StartRoll()
	{
		anim.SetActive(true);
		currentMenu = main;
		readyForInput = false;
		// The bar slides in from x 40. When it lands, ParentifyCircle attaches the circle so it
		// turns with the bar afterwards.
		iTween.MoveFrom(mainBar, iTween.Hash("x", 40, "time", 1.5f, "easetype", iTween.EaseType.easeOutBack,
		                                     "oncomplete", "ParentifyCircle", "oncompletetarget", gameObject));
		iTween.ScaleFrom(circle, iTween.Hash("x", 0.05, "y", 0.05, "time", 1f,
		                                      "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack));
		Invoke("RollIn", 1f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// On the main menu Escape quits; elsewhere it goes back only when no roll is running.
			if (currentMenu == main)
			{
				Application.Quit();
			}
			else if (readyForInput)
			{
				SwitchTo("Main");
			}
		}
	}

	
	private void ParentifyCircle()
	{
		circle.transform.parent = mainBar.transform;
	}

	private void Ready()
	{
		readyForInput = true;
	}
	
	private void RollOut()
	{
		readyForInput = false;
		for (int i = 0; i<currentMenu.Length; i++)
		{
			// i/5 staggers the buttons: button 0 leaves at 0 s and button 3 at 0.6 s.
			iTween.MoveBy(currentMenu[i], iTween.Hash("x", -15, "time", 1f, "delay", i/5f, "oncomplete", "Reset"));
		}
	}
	
	private void RollIn()
	{
		readyForInput = false;
		// The last button has the largest delay and all take one second, so its Ready callback
		// fires after every button has landed. With four buttons the delays are 0.5, 0.7, 0.9 and
		// 1.1 s, and input opens at 2.1 s.
		for (int i=0; i<currentMenu.Length - 1; i++)
		{
			iTween.MoveBy(currentMenu[i], iTween.Hash("x", menuOffset, "time", 1f,"delay", 0.5f + i/5f, "easetype", iTween.EaseType.easeOutBack));
		}
		iTween.MoveBy(currentMenu[currentMenu.Length - 1],
		              iTween.Hash("x", menuOffset, "time", 1f,
		                          "delay", 0.5f + (currentMenu.Length-1)/5f,
		            	          "easetype", iTween.EaseType.easeOutBack,
		                          "oncomplete", "Ready",
		                          "oncompletetarget", gameObject)); 
	}

	private void SpinStop()
	{
		Debug.Log("Spin stopped");
		// Resetting to identity clears rotation left over after each full spin.
		mainBar.transform.rotation = Quaternion.identity;
	}
	
	private void SwitchTo(string menu)
	{
		// RollOut has to run before currentMenu is reassigned, because both it and RollIn read
		// currentMenu. An unknown name rolls the same menu out and back in.
		RollOut();
		switch (menu)
		{
		case "Main":
			AnalyticsManager.ReportEvent("Main menu", "Switch to main menu pane", string.Empty);
			currentMenu = main;
			RotateAndChangeText(2.25f, string.Empty);
			break;
		case "Free":
			AnalyticsManager.ReportEvent("Main menu", "Switch to free mode", string.Empty);
			currentMenu = freeMode;
			RotateAndChangeText(3f, "Free Mode");
			break;
		case "Champ":
			AnalyticsManager.ReportEvent("Main menu", "Switch to championship mode", string.Empty);
			currentMenu = champMode;
			RotateAndChangeText(3f, "Championship");
			break;
		case "Challenge":
			AnalyticsManager.ReportEvent("Main menu", "Switch to challenge mode", string.Empty);
			currentMenu = challengeMode;
			RotateAndChangeText(3f, "Challenge");
			break;
		}
		RollIn();
	}
	
	private void RotateAndChangeText (float time, string newText)
	{
		// In iTween, RotateBy amounts are whole turns, so x 1 is one full turn about x. The title
		// changes at 0.25 s, early in the spin.
		iTween.RotateBy(mainBar, iTween.Hash("x", 1f, "time", time, "oncomplete", "SpinStop", "oncompletetarget", gameObject));
		newTitleText = newText;
		Invoke("ChangeTitle", 0.25f);
	}
	
	private void ChangeTitle()
	{
		title.text = newTitleText;
	}

	
	// ----------------------------------------------------------------------------------------
	// Actions
	
	private void ChampAction()
	{
		SwitchTo("Champ");
	}
	
	private void FreeAction()
	{
		SwitchTo("Free");
	}
	
	private void ChallengeAction()
	{
		SwitchTo("Challenge");
	}

	private void BackAction()
	{
		AnalyticsManager.ReportEvent("Main menu", "Back action", string.Empty);
		SwitchTo("Main");
	}
	
	private void ShopAction()
	{
		AnalyticsManager.ReportEvent("Main menu", "Shop action", string.Empty);
		fader.FadeOutAndLoad("ShopScene");
	}
	
	private void AboutAction()
	{
		AnalyticsManager.ReportEvent("Main menu", "About action", string.Empty);
		fader.FadeOutAndLoad("AboutScene");
	}

	// ***********************
	
	
	private void FreeKickAction()
	{
		AnalyticsManager.ReportEvent("Main menu", "Free kick action", string.Empty);
		// The chosen state tells CountryPickScene which mode to set up.
		Global.gameState = Global.GameState.FreeFree;
		fader.FadeOutAndLoad("CountryPickScene");
	}
	
	private void PenaltyKickAction()
	{
		AnalyticsManager.ReportEvent("Main menu", "Penalty kick action", string.Empty);
		Global.gameState = Global.GameState.FreePenalty;
		fader.FadeOutAndLoad("CountryPickScene");
	}

	private void TimeAttackAction ()
	{
		AnalyticsManager.ReportEvent("Main menu", "Time attack action", string.Empty);
		Global.gameState = Global.GameState.TimeAttackChallenge;
		fader.FadeOutAndLoad("CountryPickScene");
	}
	
	private void OneHitAction ()
	{
		AnalyticsManager.ReportEvent("Main menu", "One hit action", string.Empty);
		Global.gameState = Global.GameState.OneHitChallenge;
		fader.FadeOutAndLoad("CountryPickScene");
	}
	
	private void NewChampAction()
	{
		AnalyticsManager.ReportEvent("Main menu", "New championship action", string.Empty);
		Global.gameState = Global.GameState.ChampNew;
		fader.FadeOutAndLoad("CountryPickScene");
	}

	private void LoadChampAction()
	{
		AnalyticsManager.ReportEvent("Main menu", "Load championship action", string.Empty);
		// Checked again here even though Awake already disables the button.
		if (canLoad)
		{
			Global.gameState = Global.GameState.ChampBeingLoaded;
			fader.FadeOutAndLoad("ChampionshipScene");
		}
	}
	
	private void HelpAction()
	{
		fader.FadeOutAndLoad("HelpScene");
	}

	private void PremiumAction()
	{
		AdManager.instance.EnteredShop();
		fader.FadeOutAndLoad("CashShopScene");
	}
}
