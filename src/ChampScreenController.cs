/*
 * Drives the championship table scene. On start it gets a championship in one of three ways:
 * loaded, newly created, or taken from Global. It then fills the group table, knockout ladder and
 * next-match panels for the current phase and builds rollOrder, the sequence of panels the player
 * steps through. Each ContinueAction call slides the next panel in. After the last panel it saves,
 * prepares the next match and loads the game scene. A finished championship the player was not
 * eliminated from plays a timed winner sequence and adds money to the player. Elimination shows an
 * overlay and leads back to the main menu.
 */
using UnityEngine;

public class ChampScreenController : MonoBehaviour
{
	// General text
	public TextMesh stageTextMesh;

	public TextMesh stageTextMeshShadow;

	private GameObject goButton;

	public Transform ladderTransform;

	public Transform groupTransform;

	public Transform nextMatchTransform;

	public Transform backToMainConfirmation;

	public Transform eliminatedOverlay;

	public Transform initOverlay;

	private Transform currentlyShownTransform;

	// Ladder nodes
	public ChampNode[] qNodes;
	public ChampNode[] sNodes;
	public ChampNode[] fNodes;
	public ChampNode cNode;

	// Swipe screen 
	public ChampNationSplash[] groupSplashes;

	public TextMesh[] groupScoreMeshes;

	public TextMesh groupTextMesh;

	public ChampNationSplash[] currentMatchSplashes;

	public CurrPhaseDisplay phaseDisplay;

	public Pulser playerNationIndicator;

	public Camera mainCam;

	private ChampionshipInfo championship;

	private Transform[] rollOrder;

	private int rollOrderState = 0;

	public TextMesh ladderPhaseTextMesh;

	private TextMesh[] initOverlayTM;

	private SceneFade fader;

	public TextMesh playerScore;

	public TextMesh opponentScore;

	public Transform continueButton;

	public WinnerSplash winSplash;

	public GameObject winSplashSphere;

	public AudioSource clickSound;

	// --------- Main functions

	private void Awake ()
	{
		AnalyticsManager.SendView("Championship table screen");
		fader = GetComponent<SceneFade>();
		// Start writes the phase title into the first child TextMesh in every knockout phase, so
		// the overlay needs at least one TextMesh below it.
		initOverlayTM = initOverlay.GetComponentsInChildren<TextMesh>();

	}

	
	private void Start () 
	{
		AdManager.CreateBanner();
		// Both creating branches set the state back to Normal, so a later entry into this scene
		// takes the last branch and reads Global.championship.
		if (Global.gameState == Global.GameState.ChampBeingLoaded)
		{
			championship = Global.StartNewChampionship();
			championship.Load();
			Global.gameState = Global.GameState.Normal;
		} 
		else if (Global.gameState == Global.GameState.ChampNew)
		{
			championship = Global.StartNewChampionship();
			Global.gameState = Global.GameState.Normal;
		} 
		else 
		{
			championship = Global.championship;
		}

		// Looked up by object name; ShowGoButton tweens this object.
		goButton = GameObject.Find("GoButton");

		switch (championship.phase)
		{
		case ChampionshipInfo.ChampionshipPhase.GroupStage:
			AnalyticsManager.ReportEvent("Championship table", "Group stage", string.Empty);
			stageTextMesh.text = stageTextMeshShadow.text = "Group stage";
			playerScore.renderer.enabled = opponentScore.renderer.enabled = false;
			HideInitOverlay();
			FillGroup();
			FillNextMatch();
			// rollOrderState starts at 0, so the first panel in rollOrder is placed instantly by
			// RollIn, and ContinueAction animates the rest.
			rollOrder = new Transform[]{groupTransform, nextMatchTransform};
			RollIn(rollOrder[rollOrderState]);
			break;
		case ChampionshipInfo.ChampionshipPhase.Quarter:
			AnalyticsManager.ReportEvent("Championship table", "Quarter phase", string.Empty);
			stageTextMesh.text = stageTextMeshShadow.text = "Knockout stage";
			ladderPhaseTextMesh.text = initOverlayTM[0].text = "Quarter-finals!";

			HideInitOverlay();
			FillGroup();
			if (championship.eliminated)
			{
				// An eliminated player only sees the group table; the ladder, next match and
				// scores are not filled.
				rollOrder = new Transform[]{groupTransform};
			} 
			else 
			{
				// For example, round 1 gives three panels (group, ladder, next match), and round 2
				// gives two (ladder, next match).
				rollOrder = championship.currentRound == 1 ? //if this is the first round, roll in Group table
					new Transform[]{groupTransform, ladderTransform, nextMatchTransform} :// roll groups, ladder, and next match
					new Transform[]{ladderTransform, nextMatchTransform}; // otherwise, just roll ladder and next match
				FillLadder(1);
				FillNextMatch();
				
				playerScore.text = "" + championship.roundsWon;
				// The opponent's tally is the rounds already played minus the player's wins. For
				// example, currentRound 3 with roundsWon 1 shows 1 to 1.
				opponentScore.text = "" + (championship.currentRound - championship.roundsWon - 1);
			}

			RollIn(rollOrder[rollOrderState]);
			break;
		case ChampionshipInfo.ChampionshipPhase.Semi:
			AnalyticsManager.ReportEvent("Championship table", "Semi finals", string.Empty);
			stageTextMesh.text = stageTextMeshShadow.text = "Knockout stage";
			ladderPhaseTextMesh.text = initOverlayTM[0].text = "Semi-finals!";

			HideInitOverlay();
			FillLadder(2);
			FillNextMatch();
			rollOrder = new Transform[]{ladderTransform, nextMatchTransform};

			RollIn(rollOrder[rollOrderState]);
			break;
		case ChampionshipInfo.ChampionshipPhase.Final:
			AnalyticsManager.ReportEvent("Championship table", "Final", string.Empty);
			stageTextMesh.text = stageTextMeshShadow.text = "Knockout stage";
			ladderPhaseTextMesh.text = initOverlayTM[0].text = "Finals!";

			HideInitOverlay();
			FillLadder(3);
			FillNextMatch();
			rollOrder = new Transform[]{ladderTransform, nextMatchTransform};

			RollIn(rollOrder[rollOrderState]);
			break;
		case ChampionshipInfo.ChampionshipPhase.Finished:
			AnalyticsManager.ReportEvent("Championship table", "Championship finished", string.Empty);
			// When eliminated, nothing is set up here; the eliminated block after the switch
			// handles that case.
			if (!championship.eliminated)
			{
				stageTextMesh.text = stageTextMeshShadow.text = "Summary";
				ladderPhaseTextMesh.text = initOverlayTM[0].text = "Summary";
				FillLadder(4);
				rollOrder = new Transform[]{ladderTransform};
				RollIn(rollOrder[rollOrderState]);
				HideInitOverlay();
				
				// With rollOrder holding only the ladder, the continue button is moved along x to
				// local 16 instead of staying at its laid-out spot.
				Vector3 tmp = continueButton.localPosition;
				tmp.x = 16f;
				continueButton.localPosition = tmp;
				// WinnerEvent1 runs at 3 s and schedules WinnerEvent2 one second later, so the
				// trophy splash starts about 4 s after Start.
				Invoke("WinnerEvent1", 3f);
				
				
				// The reward is saved before the championship is cleared. It is granted each time
				// the scene starts in this branch.
				Global.player.moneys += 10000;
				Global.player.Save();
				ChampionshipInfo.Clear();
			}
			break;
		case ChampionshipInfo.ChampionshipPhase.Failed:
			AnalyticsManager.ReportEvent("Championship table", "Championship phase", string.Empty);
			break;
		}

		// Overlays here are shown and hidden by negating local z, which moves them to the mirrored
		// depth; doing it twice restores them. ToggleBackToMain runs 2 s later, and because
		// eliminated is true it exits straight to the main menu.
		if (championship.eliminated)
		{
			AnalyticsManager.ReportEvent("Championship table", "Player eliminated", string.Empty);
			eliminatedOverlay.localPosition = new Vector3(eliminatedOverlay.localPosition.x,
															eliminatedOverlay.localPosition.y,
															-eliminatedOverlay.localPosition.z);
			Helper.FlipLocalCoord(continueButton, "z");
			Invoke("ToggleBackToMain", 2);
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ToggleBackToMain();
		}
	}
	
	// -------------- Action methods

	private void ShowGoButton(float delay)
	{
		iTween.MoveBy(goButton, iTween.Hash("y", 5, "time", 1, "delay", delay));
	}

	private void NextMatchSplash()
	{
		
	}
	
	private void FillGroup()
	{
		groupTextMesh.text = "Group " + championship.groupName;
		// Assumes a group of exactly four: splashes, score meshes, members and scores are all
		// indexed 0 to 3.
		for (int i=0; i<4; i++)
		{
			groupSplashes[i].SetNation(championship.groupMembers[i]);
			groupScoreMeshes[i].text = "" + championship.groupScores[i];
		}
	}

	private void FillNextMatch()
	{
		currentMatchSplashes[0].SetNation(championship.playerNation);
		currentMatchSplashes[1].SetNation(championship.currentOpponent);
	}
	
	/// <summary>
	/// level is cumulative: 1 fills the quarter nodes, 2 also fills the semis, 3 also fills the
	/// final, and 4 also sets the champion. The indicator goes to the node of the highest level
	/// filled, indexed by playerLadderPos. For example, level 2 fills qNodes and sNodes and moves
	/// the indicator to sNodes[playerLadderPos].
	/// </summary>
	private void FillLadder(int level)
	{
		if (level>0)
		{
			Nationality[] quarterNationsArr = championship.quarter;
			for (int i=0; i<quarterNationsArr.Length; i++)
			{
				qNodes[i].AddNation(quarterNationsArr[i]);
			}
			if (level==1)
			{
				playerNationIndicator.MoveToAndPlay(qNodes[championship.playerLadderPos].transform.position);
			}
		}
		
		if (level>1)
		{
			Nationality[] semiNationsArr = championship.semi;
			for (int i=0; i<semiNationsArr.Length; i++)
			{
				sNodes[i].AddNation(semiNationsArr[i]);
			}
			if (level==2)
			{
				playerNationIndicator.MoveToAndPlay(sNodes[championship.playerLadderPos].transform.position);
			}
		}

		if (level>2)
		{
			Nationality[] finalNationsArr = championship.final;
			for (int i=0; i<finalNationsArr.Length; i++)
			{
				fNodes[i].AddNation(finalNationsArr[i]);
			}
			if (level==3)
			{
				playerNationIndicator.MoveToAndPlay(fNodes[championship.playerLadderPos].transform.position);
			}
		}

		if (level==4)
		{
			cNode.AddNation(championship.playerNation);
			playerNationIndicator.MoveToAndPlay(cNode.transform.position);
		}

		// Every node is repainted whatever the level, including nodes left unfilled above.
		foreach (ChampNode node in qNodes)
		{
			node.PaintNode();
		}
		foreach (ChampNode node in sNodes)
		{
			node.PaintNode();
		}
		foreach (ChampNode node in fNodes)
		{
			node.PaintNode();
		}
		cNode.PaintNode();
	}

	/// <summary>
	/// Places panels without animation: the previous panel jumps to x 15 and the new one to x 0.
	/// Both take the new panel's y and z.
	/// </summary>
	private void RollIn(Transform t)
	{
		if (currentlyShownTransform)
		{
			currentlyShownTransform.position = new Vector3(15, t.position.y, t.position.z);
		}
		t.position = new Vector3(0, t.position.y, t.position.z);
		currentlyShownTransform = t;
	}

	/// <summary>
	/// Animated counterpart of RollIn. Over one second the old panel leaves to x -15 while the new
	/// one moves to x 0.
	/// </summary>
	private void RollInNext(Transform t)
	{
		if (currentlyShownTransform)
		{
			iTween.MoveTo(currentlyShownTransform.gameObject, new Vector3(-15, t.position.y, t.position.z), 1f);
		}
		iTween.MoveTo(t.gameObject, new Vector3(0, t.position.y, t.position.z), 1f);
		currentlyShownTransform = t;
	}

	public void ContinueAction()
	{
		AnalyticsManager.ReportEvent("Championship table", "Continue action", string.Empty);
		// For a three-panel rollOrder, the first two presses slide in the next panels and the
		// third saves, sets up the next match and loads the game scene. Saving comes before
		// InitNextMatch.
		if (rollOrderState != rollOrder.Length - 1)
		{
			RollInNext(rollOrder[++rollOrderState]);
		}
		else
		{
			championship.Save();
			championship.InitNextMatch();
			fader.FadeOutAndLoad("GameScene");
		}
	}

	public void ToggleBackToMain()
	{
		AnalyticsManager.ReportEvent("Championship table", "Back to main menu", string.Empty);
		// A finished or eliminated championship has nothing worth keeping, so it exits without
		// asking. Otherwise the confirmation panel's z is negated, and a second call hides it
		// again.
		if (Global.championship.phase == ChampionshipInfo.ChampionshipPhase.Finished || Global.championship.eliminated)
		{
			ExitAction();
		}
		else
		{
			backToMainConfirmation.localPosition = new Vector3(backToMainConfirmation.localPosition.x,
															   backToMainConfirmation.localPosition.y,
															   -backToMainConfirmation.localPosition.z);
		}
	}
	
	public void SaveAndExitAction()
	{
		AnalyticsManager.ReportEvent("Championship table", "Save and exit action", string.Empty);
		// Saves Global.championship rather than this scene's field, and keeps it; ExitAction
		// clears it instead.
		Global.championship.Save();
		fader.FadeOutAndLoad("MainMenu");
	}
	
	public void ExitAction()
	{
		AnalyticsManager.ReportEvent("Championship table", "Exit action", string.Empty);
		ChampionshipInfo.Clear();
		fader.FadeOutAndLoad("MainMenu");
	}

	public void HideInitOverlay()
	{
		// When eliminated, the overlay vanishes at once. Otherwise it fades over one second after
		// a one-second delay, and its collider is switched off at 1.5 s, before the fade ends at 2
		// s.
		if (championship.eliminated)
		{
			iTween.FadeTo(initOverlay.gameObject, 0f, 0f);
			initOverlay.collider.enabled = false;
		}
		else
		{
			iTween.FadeTo(initOverlay.gameObject, iTween.Hash("amount", 0f, "delay", 1f, "time", 1f));
			Invoke("DisableOverlayCollider", 1.5f);
		}
	}

	public void DisableOverlayCollider()
	{
		initOverlay.collider.enabled = false;
	}
	
	public void WinnerEvent1()
	{
		if (currentlyShownTransform)
		{
			// Unlike RollInNext, this sends the panel to world (-15, 0, 0), resetting its y and z
			// too.
			iTween.MoveTo(currentlyShownTransform.gameObject, new Vector3(-15, 0, 0), 1f);
		}

		Nationality nation = Global.championship.playerNation;
		// The flag is read from Resources under Textures/Flags by the nation's texture name, and
		// the sphere is turned about z by the nation's displayRotation.
		winSplashSphere.renderer.material.mainTexture = Resources.Load("Textures/Flags/" + nation.flagTextureName, typeof(Texture2D)) as Texture2D;
		winSplashSphere.transform.localRotation = Quaternion.Euler(0, 0, nation.displayRotation);
		Invoke("WinnerEvent2", 1.0f);
	}
	
	public void WinnerEvent2()
	{
		winSplash.PlaySplash();
	}
}
