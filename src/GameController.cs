/*
 * Runs one shooting session. Awake picks the match data and records where the camera anchor and
 * player sit relative to the ball; Start then places the ball, player, wall and score panels for
 * the match type. A swipe reported through KickAction calls Fire, which launches a simulation ball
 * and the real ball and uses timed Invoke calls to move the keeper and camera and to arm the miss
 * checks. BallFinish scores a shot only while state is Fired. After it, either ResetShot follows,
 * or in championship mode an opponent shot is shown and HideOpponentOverlay picks the next ball,
 * extra balls on a tie, or FinishGame.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{

    /// <summary>
    /// KickAction fires only in Setup and BallFinish scores only in Fired; Finished and Replay
    /// block both until ResetShot returns to Setup.
    /// </summary>
    public enum BallState
    {
        Setup,
        Firing,
        Fired,
        Finished,
        Replay
    }

    /// <summary>
    /// None and Other still count as a ball in BallFinish but change no tallies.
    /// </summary>
    public enum BallFinishType
    {
        None,
        Miss,
        Goal,
        Defended,
        Other
    }

    private SceneFade fader;

    /// <summary>
    /// Both are set by KickAction and passed unchanged to both balls on every fire and on replays.
    /// </summary>
    public Vector2 swipeVector;
    public float timeTaken;

    protected BallState state;
    protected BallFinishType currentBallFinish;
    protected int delay = 2; // Replay
    /// <summary>
    /// Time scale applied by ReplayLast, so 0.5 plays the shot at half speed; ResetShot and
    /// StopReplay put it back to 1.
    /// </summary>
    private float replaySpeed = 0.5f; // Replay

	/// <summary>
	/// Ball count at which HideOpponentOverlay ends a championship match; it grows by 5 on each
	/// tie.
	/// </summary>
	private int maxBalls = 5;
    /// <summary>
    /// False while the opponent overlay is up; ResetAction shows the reset overlay only when it is
    /// true.
    /// </summary>
    private bool inputReady = true;

    public BallController ball;
    public SimulationBallController sim;
    public KeeperController keeper;
    private ShotInfo shotInfo;
    public Camera replayCam;
    public Camera mainCam;
    public CameraRotationController camController;
	
	/// <summary>
	/// Incremented once per scored shot in BallFinish; HideOpponentOverlay uses
	/// matchInfo.TotalBalls instead.
	/// </summary>
	public int totalBalls;
	public int goals;
    public Animation playerModel;
    public Material playerModelUniform;
    public Material keeperModelUniform;
    public Material playerSocks;
    public Material keeperSocks;

	private float distanceFromGoal;
    public GoalSplashController goalSplash;
    public MissSplashController missSplash;
    public DefSplashController defSplash;
    public Transform penaltyBallPoint;
    public Transform freeKickArea;

    /// <summary>
    /// ballPoint is the kick spot chosen in Start; the two offsets are read in Awake from the scene
    /// layout, so the camera anchor and player keep the same placement around the ball wherever it
    /// is moved.
    /// </summary>
    private Vector3 ballPoint;
    private Vector3 ballToCamOffset;
    private Vector3 ballToPlayerOffset;

    private MatchInfo matchInfo;

    public PaluchControler palec;
    public WallController wall;

    public TextMesh[] stats;
    public TextMesh[] scores;
    public TextMesh[] points;
    public TextMesh[] points2;
    public Material[] flagMaterial;

    public GameUIButton[] menuButtons;

    /// <summary>
    /// Holds Time.time at launch; SimBallFinished turns it into elapsed seconds, and MoveKeeper
    /// passes whichever value it holds when it runs.
    /// </summary>
    private float flightTime;

    public AudioSource whistle;
    public AudioSource ballHitSound;
    public AudioSource ballDefendSound;
    public AudioSource ballGateSound;
    public AudioSource clickSound;
    
    public Transform exitOverlay;

    public Transform cashShopOverlay;
    public Transform cashShopButton;

    public Transform opponentTurnOverlay;
    public TextMesh opponentShotResult;


    /// <summary>
    /// Set by BallHitKeeper and compared with the ball position one second later.
    /// </summary>
    public Vector3 ballHitKeeperPos;

    public Transform helpOverlay;
    public Transform replayButton;
    public Transform upgradeOverlay;
	public Transform resetMatchOverlay;

    public TextMesh timeText;

    private bool champMode;
    private bool counttimemode;
    /// <summary>
    /// Seconds left in time attack; counttimemode gates whether Update counts it down.
    /// </summary>
    private float timecounter;

    public Material countDownMaterial;
    public TextMesh ballNumTextMesh;

    public EndgameOverlayController endgameOverlay;
	
	public TieTextController tieTextController;

    public Renderer fieldRenderer;

	/// <summary>
	/// Static, so it carries across scene loads; each Awake adds one and some OnDestroy branches
	/// set it back to 0.
	/// </summary>
	public static int challengesCount;

    /// <summary>
    /// Set by GoToCashShopAction so OnDestroy skips its ad and rating logic.
    /// </summary>
    private bool goToShop;

	private void Awake ()
	{
        AdManager.instance.EnteredGame();
		IncrementChallengesCount();

        AnalyticsManager.SendView("Game screen");

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Offsets must be taken here, before Start moves the ball to the kick spot.
        ballToCamOffset = ball.transform.position - camController.anchor.transform.position;
        ballToPlayerOffset = ball.transform.position - playerModel.transform.position;

        if (Global.matchInfo == null)
        {
            // With no match chosen, Global.DebugMatch supplies the match data.
            matchInfo = Global.DebugMatch();
        }
        else
        {
            matchInfo = Global.matchInfo;
        }

        champMode = Global.championship != null;
	}

	private void IncrementChallengesCount()
	{
		challengesCount++;
		Debug.Log("Challenges count = " + challengesCount);
	}
	// Use this for initialization
	void Start ()
	{
        // Start counting to 5 min for ad only when you go to game
        if (Global.sceneAddCounter != 4)
        {
            // Once the counter equals 4 it is no longer incremented.
            Global.sceneAddCounter++;
        }

        if (Global.purchaseDone)
        {
            // After a purchase every child of the cash shop button has its renderer and collider
            // turned off, so it is neither drawn nor hit.
            foreach (Transform t in cashShopButton)
            {
                if (t.renderer)
                {
                    t.renderer.enabled = false;
                }
                if (t.collider)
                {
                    t.collider.enabled = false;
                }
            }
        }

        // Both kick clips play at 1.5 times normal speed.
        playerModel["kick_part1"].speed = 1.5f;
        playerModel["kick"].speed = 1.5f;

        fader = GetComponent<SceneFade>();

        // Free kicks get a random spot, penalties a fixed point, and other types keep the ball
        // where the scene placed it.
        switch (matchInfo.matchType)
        {
            case MatchInfo.MatchType.FreeKick:
                RandomFreeKickPosition();
                break;
            case MatchInfo.MatchType.Penalty:
                ballPoint = penaltyBallPoint.position;
                break;
            default:
                ballPoint = ball.transform.position;
                break;
        }

        // The simulation ball starts on the same spot as the real ball so both take the same shot
        // inputs from one place.
        ball.transform.position = sim.transform.position = ballPoint;

        distanceFromGoal = Vector3.Distance(ball.transform.position, keeper.transform.position);
        camController.ChangeAnchorPos(ball.transform.position - ballToCamOffset, distanceFromGoal);


        // Move player to ball
        playerModel.transform.position = ball.transform.position - ballToPlayerOffset;

        // Set player model position and wall position for penalty
        if (matchInfo.matchType == MatchInfo.MatchType.Penalty)
        {
            // For penalties the wall goes 90% of the way from keeper to ball at its original
            // height; e.g. keeper at z 0 and ball at z 10 puts it at z 9.
            Vector3 wallPos = wall.transform.position;
            float height = wallPos.y;

            Vector3 playerDirection = (ballPoint - keeper.transform.position) * 0.9f;

            wall.transform.rotation = Quaternion.LookRotation(playerDirection);
            // Rotate the camera
            camController.ChangeRotation(Quaternion.LookRotation(new Vector3(0f, -playerDirection.y, -playerDirection.z)));

            playerDirection += keeper.transform.position;
            playerDirection.y = height;
            wall.transform.position = playerDirection;

            // Outside penalties only the wall component is disabled.
            wall.ChangeMemberNum(2);
        }
        else
        {
            wall.enabled = false;
        }

        // A null texture name clears the uniform texture instead of loading one.
        if (matchInfo.player.uniformTextureName == null)
        {
            playerModelUniform.mainTexture = null;
        }
        else
        {
            playerModelUniform.mainTexture = (Texture2D)Resources.Load("Textures/Uniforms/" + matchInfo.player.uniformTextureName, typeof(Texture2D));
        }


        playerSocks.color = matchInfo.player.sockColor;

        if (matchInfo.opponent.uniformTextureName == null)
        {
            keeperModelUniform.mainTexture = null;
        }
        else
        {
            keeperModelUniform.mainTexture = (Texture2D)Resources.Load("Textures/Uniforms/" + matchInfo.opponent.uniformTextureName, typeof(Texture2D));
        }

        keeperSocks.color = matchInfo.opponent.sockColor;

        playerModel.Play("idle-2");

        // Each mode flips the z of three of the four panel groups and leaves one in place: scores
        // in championship, points2 in one-hit, points (the timer) in time attack, stats otherwise.
        if (champMode)
        {
            SwapLocalZ(stats[0].transform.parent);
            SwapLocalZ(points[0].transform.parent);
            SwapLocalZ(points2[0].transform.parent);
        }
        else if(matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge)
        {
            SwapLocalZ(stats[0].transform.parent);
            SwapLocalZ(scores[0].transform.parent);
            SwapLocalZ(points[0].transform.parent);
        }
        else if(matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
        {
            SwapLocalZ(stats[0].transform.parent);
            SwapLocalZ(scores[0].transform.parent);
            SwapLocalZ(points2[0].transform.parent);
            // Time attack starts at 60 seconds, but the countdown stays paused until
            // setTimeCounterTrue runs 1.5 seconds later.
            points[0].text = "60";
            timecounter = 60;
            counttimemode = false;
        }
        else
        {
            SwapLocalZ(scores[0].transform.parent);
            SwapLocalZ(points[0].transform.parent);
            SwapLocalZ(points2[0].transform.parent);
        }

        flagMaterial[0].mainTexture = (Texture2D)Resources.Load("Textures/Flags/" + matchInfo.player.flagTextureName, typeof(Texture2D));
        flagMaterial[1].mainTexture = (Texture2D)Resources.Load("Textures/Flags/" + matchInfo.opponent.flagTextureName, typeof(Texture2D));

        // The help overlay is moved away once HideHelpAction has stored HelpShown as 1.
        if (PlayerPrefs.GetInt("HelpShown", 0) == 1)
        {
            SwapLocalZ(helpOverlay);
        }

        ballNumTextMesh.text = "BALL 1";
        // The opponent overlay and every child start fully transparent so BallFinish can fade them
        // in.
        opponentTurnOverlay.renderer.material.color = new Color(0f, 0f, 0f, 0f);
        foreach (Transform t in opponentTurnOverlay)
        {
            Color c = t.renderer.material.color;
            c.a = 0f;
            t.renderer.material.color = c;
        }

        if (matchInfo.matchType == MatchInfo.MatchType.Penalty)
        {
            // palec.FingerOn is scheduled only while Global.czyPalec is 0, and the flag is then
            // set to 1 so later loads skip it.
            if(Global.czyPalec == 0)
            {
                palec.Invoke("FingerOn", 0.5f);
                Global.czyPalec = 1;
            }
        }
        else
        {
            // Outside penalties the kick animation plays at once, the camera moves at 1 second and
            // the countdown may start at 1.5 seconds.
            playerModel.Play("kick");
            Invoke("setMainCamera", 1f);
            if(Global.czyPalec == 0)
            {
                palec.Invoke("FingerOn", 1.5f);
                Global.czyPalec = 1;
            }
            Invoke("setTimeCounterTrue", 1.5f);
        }
    }

    private void setTimeCounterTrue()
    {
        counttimemode = true;
    }

	private void OnDestroy()
	{

        // Don't call ads and rating when you are switching into cash shop
        if (goToShop || Global.startOver)
        {
            return;
        }

		// First launch with more than one challenge: try the rating prompt, falling back to the
		// menu ad if it is not shown, else a banner, then reset the count. Later launches with
		// exactly one challenge and no rating yet do the same without resetting; with more than
		// one, e.g. LaunchCount 2 and count 3, the menu ad runs and the count resets. Anything
		// else only creates a banner.
		if (PlayerPrefs.GetInt("LaunchCount", 0) == 1 && challengesCount > 1)
		{
			Debug.Log("This is first session, challenges played111 = " + challengesCount);
			if (!RatingManager.Show())
			{
				AdManager.instance.EnteredMenu();
			}
			else
			{
				AdManager.CreateBanner();
			}

			// Stop counting challenges
			challengesCount = 0;
		}
		else if (PlayerPrefs.GetInt("LaunchCount", 0) > 1
			&& challengesCount == 1
			&& !RatingManager.hasRatedThisSession
            && PlayerPrefs.GetInt("RaterShown") == 0)
		{
			Debug.Log("This is after second session, challenges played222 = " + challengesCount);
			if (!RatingManager.Show())
			{
				AdManager.instance.EnteredMenu();
			}
			else
			{
				AdManager.CreateBanner();
			}
		}
		else if (PlayerPrefs.GetInt("LaunchCount", 0) > 1
			&& challengesCount > 1)
		{
			Debug.Log("This is after second session, challenges played333 = " + challengesCount);
			AdManager.instance.EnteredMenu();
			challengesCount = 0;
		}
		else
		{
			AdManager.CreateBanner();
		}
	}

    private void Update()
    {
        // The countdown only runs in time attack after setTimeCounterTrue.
        if (matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge && counttimemode)
        {
            CountDownTime();
        }
        // Escape toggles the exit overlay, which also pauses or resumes time.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackToMainAction();
        }
    }

    private void CountDownTime()
    {
        timecounter -= Time.deltaTime;
        // While time is left the display uses two-digit seconds, e.g. 7.5 becomes 07.50. Above 25
        // it is green, from just over 10 up to 25 yellow (e.g. 12), and at 10 or below orange
        // (e.g. 8).
        if (timecounter > -0.01f)
        {
            points[0].text = string.Format("{0:00.00}", timecounter);

            if (timecounter > 25f)
            {
                countDownMaterial.color = Color.green;
            }
            else if (timecounter > 10 && timecounter < 26)
            {
                countDownMaterial.color = Color.yellow;
            }
            else
            {
                countDownMaterial.color = new Color(1f, 0.5f, 0f);
            }
        }
        else
        {
            // counttimemode is cleared before FinishGame so the match ends only once.
            points[0].text = "00:00";
            counttimemode = false;
            FinishGame();
        }
    }

    private void setMainCamera()
    {

        iTween.MoveTo(mainCam.gameObject, iTween.Hash("position", mainCam.transform.localPosition, "time", 1, "easetype", iTween.EaseType.easeOutCubic, "space", "world"));
        // The second tween moves the main camera one unit forward along local z over one second.
        iTween.MoveTo(mainCam.gameObject, iTween.Hash("position", new Vector3(mainCam.transform.localPosition.x, mainCam.transform.localPosition.y, mainCam.transform.localPosition.z + 1f), "time", 1, "easetype", iTween.EaseType.easeOutCubic, "space", "world", "islocal", true));
    }

    private void StopPlayer()
    {
        playerModel.Stop();
    }

    public void Fire()
    {
        AnalyticsManager.ReportEvent("Game scene", "Ball fire", string.Empty);
        // Setting Fired here means further swipes are ignored and BallFinish can score this shot.
        ball.ReadyToFire(true);
		state = BallState.Fired;
        sim.transform.position = ball.transform.position;
        // Penalties wait 2 seconds for the full kick animation before SimulationEnd; other kicks
        // wait 0.5 seconds and start kick_part1 at that moment. Each returns to idle after its
        // clip length.
        if (matchInfo.matchType == MatchInfo.MatchType.Penalty)
        {
            Invoke("SimulationEnd", 2f);
            playerModel.Play("fullkick");
            Invoke("FadeAnimToIdle", playerModel.GetClip("fullkick").length);
        }
        else
        {
            Invoke("SimulationEnd", 0.5f);
            Invoke("PlayShooter", 0.5f);
            Invoke("FadeAnimToIdle", playerModel.GetClip("kick_part1").length);
        }
        // Launch time is recorded before FireBall so SimBallFinished can turn it into a duration.
        flightTime = Time.time;
        whistle.Play();
        FireBall();
    }

    private void PlayShooter()
    {
        playerModel.Play("kick_part1");
    }

    private void MoveKeeper()
    {
        keeper.MoveToShotPosition(flightTime);
    }

    private void FireBall()
    {
        // Both balls get the same swipe and time; only the third argument differs.
        sim.Fire(swipeVector, timeTaken, 0);
        ball.Fire(swipeVector, timeTaken, 1);
        // Keeper and camera start moving after the same delay Fire uses for SimulationEnd.
        if (matchInfo.matchType == MatchInfo.MatchType.Penalty)
        {
            Invoke("MoveKeeper", 2f);
            camController.Invoke("MoveOnShot", 2f);
        }
        else
        {
            Invoke("MoveKeeper", 0.5f);
            camController.Invoke("MoveOnShot", 0.5f);
        }
        ballHitSound.Play();
    }

    private void FireWithoutCam()
    {
        flightTime = Time.time;
        // Replay version of FireBall: the simulation ball is reset and moved back to the ball
        // first, and the camera is left alone.
        sim.BallReset();
        sim.transform.position = ball.transform.position;
        sim.Fire(swipeVector, timeTaken, 0);
        ball.Fire(swipeVector, timeTaken, 1);
        Invoke("MoveKeeper", matchInfo.matchType == MatchInfo.MatchType.Penalty ? 2f : 0.5f);
        ballHitSound.Play();
    }

    private void SimulationEnd()
    {
        // Arms the miss checks: for a free kick fired at time 0, SimulationEnd runs at 0.5,
        // CheckBallPosition at 1.5 and ShotTimeout at 5.5, and whichever calls BallFinish first
        // wins.
        Invoke("ShotTimeout", 5f);
        FireForReal();
        Invoke("CheckBallPosition", 1f);
    }

	public void BallFinish(BallFinishType finishType)
	{

        // The Fired check plus the switch to Finished make sure the timeout, position check and
        // keeper hit can only score a shot once.
        if (state == BallState.Fired)
        {

            // Pending checks are cancelled so they do not report this shot again.
            CancelInvoke("ShotTimeout");
            CancelInvoke("CheckBallPosition");

            totalBalls++;
            state = BallState.Finished;
            // A miss after the ball touched the keeper counts as a save.
            if (finishType == BallFinishType.Miss && keeper.gotHitByBall)
            {
                finishType = BallFinishType.Defended;
            }

            switch (finishType)
            {
                case BallFinishType.None:
                    break;
                case BallFinishType.Miss:
                    // In one-hit mode a miss or save ends the game, but the counts below are still
                    // updated.
                    if (matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge)
                    {
                        FinishGame();
                    }
                    if(matchInfo.matchType != MatchInfo.MatchType.TimeAttackChallenge && matchInfo.matchType != MatchInfo.MatchType.OneHitChallenge)
                    {
                        missSplash.PlaySplash();
                    }
                    matchInfo.ballsMissed++;
                    Global.player.totalBallsMissed++;
                    break;
                case BallFinishType.Goal:
                    goals++;
                    matchInfo.ballsGoal++;
                    if (matchInfo.matchType != MatchInfo.MatchType.TimeAttackChallenge)
                    {
                        goalSplash.PlaySplash();
                    }
                    else
                    {
                        // In time attack a goal adds one second and floats the time text up one
                        // unit from the ball over 1.5 seconds.
                        timecounter += 1f;
                        timeText.transform.position = ball.transform.position;

                        iTween.MoveBy(timeText.gameObject, iTween.Hash("y", 1f, "time", 1.5f, "easetype", iTween.EaseType.easeOutSine, "islocal", true));

                        Invoke("MoveTimeText", 1.5f);

                    }                 
                    Global.player.totalBallsGoal++;
                    break;
				case BallFinishType.Defended:
                    if (matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge)
                    {
                        FinishGame();
                    }
					matchInfo.ballsDefended++;
					if(matchInfo.matchType != MatchInfo.MatchType.TimeAttackChallenge && matchInfo.matchType != MatchInfo.MatchType.OneHitChallenge)
                    {
                    defSplash.PlaySplash();
                }
                    Global.player.totalBallsDefended++;
                    break;
				case BallFinishType.Other:
					break;
			}

            // Goal count is written to the stats, both score panels and the second points text.
            UpdateStats();
            scores[0].text = "" + matchInfo.ballsGoal;
            points2[0].text = "" + matchInfo.ballsGoal;

            // Before champMode or free game
            points[1].text = "" + matchInfo.ballsGoal;

            // A replay is offered only after a goal.
            if (finishType == BallFinishType.Goal)
            {
                MakeReplayAvailable();
            }

            // Championship: input is blocked and the overlay fades to 0.8 from 2 to 3 seconds, so
            // OpponentShot at 3.1 seconds runs once it is fully shown. The result text starts
            // almost invisible and grows in OpponentShot.
            if (champMode)
            {
                inputReady = false;
                SwapLocalZ(opponentTurnOverlay);
                iTween.FadeTo(opponentTurnOverlay.gameObject, iTween.Hash("amount", 0.8f, "time", 1f, "delay", 2f));
                opponentShotResult.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
                Invoke("OpponentShot", 2f + 1f + 0.1f);
            }
            else
            {
                // Outside championship the next shot is set up after 2 seconds.
                Invoke("ResetShot", 2f);
            }
        }
	}

    private void MoveTimeText()
    {
        // Moves the text 10 units up after its float so it sits away from the ball until the next
        // goal places it again.
        timeText.transform.position = new Vector3(timeText.transform.position.x, timeText.transform.position.y + 10, timeText.transform.position.z);
    }

    public void ResetShot()
    {
        // Ignored while a shot is in flight, so a reset cannot cut a scored shot short.
        if (state != BallState.Fired)
        {
            Debug.Log("GC: Reset");
            camController.Reset(false);
            if (matchInfo.matchType == MatchInfo.MatchType.Penalty)
            {
                playerModel.Play("idle2");
            }
            else
            {
                playerModel.Play("idle");
            }
            state = BallState.Setup;
            // Restores normal speed in case a replay had slowed time.
            Time.timeScale = 1f; // Replay

            ball.BallReset();
            ball.ReadyToFire(false);
            sim.BallReset();
            sim.transform.position = ball.transform.position;
            keeper.Reset(true);

            // Pending checks, the idle fade and any queued replay launch are cancelled so they
            // cannot act on the new ball.
            CancelInvoke("ShotTimeout");
            CancelInvoke("CheckBallPosition");
            CancelInvoke("FadeAnimToIdle");
            CancelInvoke("FireWithoutCam");

            goalSplash.CancelInvoke("CamShake");
        }
    }

    public void ReplayLast()
    {
        // Not allowed during a live shot. Because state becomes Replay rather than Fired,
        // BallFinish ignores the replayed shot's outcome.
        if (state != BallState.Fired)
        {
            Debug.Log("GC: Replay");

            // Clean up
            CancelInvoke("FadeAnimToIdle");
            CancelInvoke("ShotTimeout");
            camController.Reset(true);
            Time.timeScale = replaySpeed;
            ball.BallReset();

            // Fire again
            state = BallState.Replay;
            // Invoke runs on scaled time, so at 0.5 speed this 2-second delay lasts about 4 real
            // seconds.
            Invoke("FireWithoutCam", 2f);
            mainCam.enabled = false;
            replayCam.enabled = true;
            playerModel.Stop();
            playerModel.Play("kick_part1");
            keeper.Reset(false);
        }
    }

    public void StopReplay()
    {
        Time.timeScale = 1f;
        replayCam.enabled = false;
        mainCam.enabled = true;
        ResetShot();
    }

    private void OpponentShot()
    {
        // Random.Range with ints excludes the upper bound, so penalties score 1 time in 3 and
        // other kicks 1 in 4; both challenge types use 1 in 3.
        bool result = matchInfo.matchType == MatchInfo.MatchType.Penalty ? Random.Range(0, 3) == 0 : Random.Range(0, 4) == 0;

        if (Global.matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge || Global.matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
        {
            result = Random.Range(0, 3) == 0;
        }

        if (result)
        {
            opponentShotResult.renderer.material.color = Color.red;
            opponentShotResult.text = "SCORED!";
            // opponentGoals is incremented before being shown.
            scores[1].text = "" + ++matchInfo.opponentGoals;
        }
        else
        {
            opponentShotResult.renderer.material.color = Color.green;
            opponentShotResult.text = "MISSED!";
        }

        iTween.ScaleTo(opponentShotResult.gameObject, iTween.Hash("x", 0.013f, "y", 0.013f, "z", 0.013f, "time", 2f, "easetype", iTween.EaseType.easeOutBack));

        // The result stays up for 3 seconds, then fades out over 1 second before
        // HideOpponentOverlay.
        Invoke("FadeOutOpponentOverlay", 3f);
    }

    private void FadeOutOpponentOverlay()
    {
        iTween.FadeTo(opponentTurnOverlay.gameObject, 0f, 1f);
        Invoke("HideOpponentOverlay", 1f);
    }

    private void HideOpponentOverlay()
    {
        inputReady = true;
        SwapLocalZ(opponentTurnOverlay);
        // Check for tie & max balls
        int totalBalls = matchInfo.TotalBalls();
        // At the ball limit a tie extends the match: 5 balls at 2–2 makes maxBalls 10 and shows
        // BALL 6, while 3–2 ends the game.
        if (totalBalls == maxBalls)
        {
            if (matchInfo.ballsGoal == matchInfo.opponentGoals)
            {
                maxBalls += 5;
				tieTextController.PlayTie(maxBalls);
                ballNumTextMesh.text = "BALL " + (totalBalls + 1);
                Invoke("ResetShot", 1f);
            }
            else
            {
                FinishGame();
            }
        }
        else
        {
            ballNumTextMesh.text = "BALL " + (totalBalls + 1);
            Invoke("ResetShot", 1f);
        }
    }

    private void ShotTimeout()
    {
        Debug.Log("GC: ShotTimeout");
        // No result within 5 seconds of SimulationEnd counts as a miss.
        BallFinish(BallFinishType.Miss);
    }

    private void CheckBallPosition()
    {
        // A ball that has not moved forward a second after SimulationEnd is scored as a miss.
        if (!ball.HasMovedForward())
        {
            BallFinish(BallFinishType.Miss);
        }
    }

    private void FireForReal()
    {
        ballHitSound.Play();
    }

    private void FadeAnimToIdle()
    {
        // Blends the player back to idle over 2 seconds.
        playerModel.CrossFade("idle", 2f);
    }

    private void RandomFreeKickPosition()
    {
        // Each of x and z gets a random sign times Random.value times the area's scale, so an area
        // at x 0 with scale 4 gives x between -4 and 4; height stays the area's.
        Vector3 freeKickPos = new Vector3(freeKickArea.position.x + (Random.Range(0, 2) == 0 ? -1f : 1f) * Random.value * freeKickArea.localScale.x,
                                                                freeKickArea.position.y,
                                                                freeKickArea.position.z + (Random.Range(0, 2) == 0 ? -1f : 1f) * Random.value * freeKickArea.localScale.z);
        ballPoint = freeKickPos;
    }

    public void SimBallFinished()
    {
        // Turns the launch time stored in Fire into the flight duration.
        flightTime = Time.time - flightTime;
    }

    private void UpdateStats()
    {
        stats[0].text = "" + matchInfo.ballsGoal;
        stats[1].text = "" + matchInfo.ballsDefended;
        stats[2].text = "" + matchInfo.ballsMissed;
    }

    private void MakeReplayAvailable()
    {
        Helper.SetShown(replayButton, true);
    }

    // Callback
    public void KickAction(Vector2 swipeVector, float timeTaken)
    {
        AnalyticsManager.ReportEvent("Game scene", "Kick action", string.Empty);
        // The swipe is stored always, but timing and firing happen only in Setup.
        this.swipeVector = swipeVector;
        if (state == BallState.Setup)
        {
            this.timeTaken = timeTaken;
            clickSound.Play();
            Fire();
        }
    }

    private void ResetAction()
    {
        // startOver is set even when the overlay is not shown, so OnDestroy then skips ads.
        Global.startOver = true;
        AnalyticsManager.ReportEvent("Game scene", "Reset action", string.Empty);
        if (inputReady)
        {
            SwapLocalZ(resetMatchOverlay);
        }
    }

    private void ReplayAction()
    {
    }

    private void ToggleExitOverlay()
    {
        clickSound.Play();
        // Flips the overlay's z; time runs at 1 when z ends up negative and stops at 0 otherwise.
        exitOverlay.localPosition = new Vector3(0f, 0f,-exitOverlay.localPosition.z);
        Time.timeScale = exitOverlay.localPosition.z < 0f ? 1f : 0f;
    }

    public void BackToMainAction()
    {
        AnalyticsManager.ReportEvent("Game scene", "Back to main action", string.Empty);
        ToggleExitOverlay();
    }

    private void BackToMainConfirmAction()
    {
        clickSound.Play();
        Global.player.SendScore();
        fader.FadeOutAndLoad("MainMenu");
        // Time is restored because the exit overlay may have paused it.
        Time.timeScale = 1f;
    }

    private void BackToChampAction()
    {
        AnalyticsManager.ReportEvent("Game scene", "Back to championship action", string.Empty);
        clickSound.Play();
        // Challenges return to the main menu without advancing the championship or sending the
        // score.
        if(matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge || matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
        {
            fader.FadeOutAndLoad("MainMenu");
        }else{
        Global.championship.AdvancePhase(matchInfo.ballsGoal, matchInfo.opponentGoals);
        Global.player.SendScore();
        fader.FadeOutAndLoad("ChampionshipScene");
        }
    }

    public void BallHitKeeper()
    {
        // One second after the keeper is hit, a ball that has not moved forward from the hit point
        // is scored as a save.
        Invoke("CheckIfBallIsStillGoing", 1f);
        ballHitKeeperPos = ball.transform.position;
    }

    private void CheckIfBallIsStillGoing()
    {
        if (!ball.HasMovedForwardFrom(ballHitKeeperPos))
        {
            BallFinish(BallFinishType.Defended);
        }
    }

    private void FinishGame()
    {
        AnalyticsManager.ReportEvent("Game scene", "Finish game", string.Empty);
        // The match is closed before the end overlay for its type is shown.
        matchInfo.FinishMatch();
        if(matchInfo.matchType == MatchInfo.MatchType.OneHitChallenge)
        {
            endgameOverlay.PlayOverlayOneHitChallenge();
        }else if(matchInfo.matchType == MatchInfo.MatchType.TimeAttackChallenge)
        {
            endgameOverlay.PlayOverlayTimeAttackChallenge();
        }
        else
        {
            endgameOverlay.PlayOverlay();
        }

    }

    private void SwapLocalZ(Transform t)
    {
        // Show/hide toggle used by all overlays and panels: negating z twice restores the original
        // place.
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, -t.localPosition.z);
    }

    private void GoToCashShopAction()
    {
        AnalyticsManager.ReportEvent("Game scene", "Go to cash shop action", string.Empty);
        clickSound.Play();
        SwapLocalZ(cashShopOverlay);
        AdManager.instance.EnteredShop();
		goToShop = true;

    }
    
    private void GoToCashShopConfirmAction()
    {
		
        clickSound.Play();
        // Records the current level index in Global before loading the shop.
        Global.jumpedToShopFromScene = Application.loadedLevel;
        fader.FadeOutAndLoad("CashShopScene");
    }
    
    private void HideHelpAction()
    {
        SwapLocalZ(helpOverlay);
        // Saved so Start keeps the help overlay away in later loads.
        PlayerPrefs.SetInt("HelpShown", 1);
        PlayerPrefs.Save();
    }

    private void UpgradeAction()
    {
        SwapLocalZ(upgradeOverlay);
    }

    private void GoToUpgradeConfirmation()
    {
        fader.FadeOutAndLoad("ShopScene");
    }

	private void ResetMatchConfirmation()
	{
        // The match data is reset before the game scene reloads.
        matchInfo.ResetMatch();
		fader.FadeOutAndLoad("GameScene");
	}
}
