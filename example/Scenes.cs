/*
 * Builds every scene from code. Register pairs each scene name with a builder, and each builder
 * uses the small helpers below to create objects at local positions under a parent and wire them
 * into the controllers' public fields. A button gets its controller method's name both as its
 * object name and in a methodName field, so Program's click command, which looks up tappable
 * objects by name, reaches a button by the method it calls. Showing and hiding depend on position:
 * Program.OnScreen accepts only points in front of an enabled camera, so anything parked behind a
 * camera or far to the side is neither shown nor tappable until a controller moves it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes in build order. Each builder creates just the objects that the scene's scripts use
/// and sets their public fields, as the scene file would; the engine calls Awake once it returns.
/// Overlays are children of their camera, hidden behind it (negative local z) until flipped.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program.Main calls this before Host.LoadFirst, so every builder is registered before the
	/// first scene loads.
	/// </summary>
	public static void Register()
	{
		Host.AddScene("Loading", Loading);
		Host.AddScene("MainMenu", MainMenu);
		Host.AddScene("CountryPickScene", CountryPick);
		Host.AddScene("GameScene", Game);
		Host.AddScene("ChampionshipScene", Championship);
		Host.AddScene("CashShopScene", CashShop);
		Host.AddScene("HelpScene", Help);
		Host.AddScene("AboutScene", About);
		// The upgrade shop has no code in the project: an empty scene.
		Host.AddScene("ShopScene", () => Cam2D());
	}

	// ---- Building blocks

	static GameObject Obj(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position so that x, y, z are read in the parent's space.
		// Unity keeps the world position when a parent is assigned, so the reverse order would
		// leave the object at those coordinates in world space. With a null parent they are world
		// coordinates anyway.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A visible, tappable panel: a renderer and a box collider of w by h.</summary>
	static GameObject Quad(string name, Transform parent, float x, float y, float z, float w, float h)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		// The collider is 0.01 deep and w by h in the parent's scale. It lets Program's rays hit
		// the panel, but the panel only counts as tappable once a script with OnMouseDown is
		// added, as Button and several scenes do.
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, 0.01f);
		return go;
	}

	static TextMesh Text(string name, Transform parent, float x, float y, float z, string text)
	{
		GameObject go = Obj(name, parent, x, y, z);
		// Program.Seen and the HUD read this renderer; Game takes the clock's material from it.
		go.AddComponent<MeshRenderer>();
		TextMesh tm = go.AddComponent<TextMesh>();
		tm.text = text;
		return tm;
	}

	/// <summary>A button named after the controller method it invokes.</summary>
	static T Button<T>(string method, Transform parent, float x, float y, float z, float w = 3f, float h = 0.8f) where T : MonoBehaviour
	{
		// Because the object is named after the method, two buttons that call the same method
		// share a name. T must declare a public field named methodName, or GetField returns null
		// and SetValue throws.
		T b = Quad(method, parent, x, y, z, w, h).AddComponent<T>();
		typeof(T).GetField("methodName").SetValue(b, method);
		return b;
	}

	static Camera Cam2D()
	{
		// At z = -10 the camera sees the z = 0 plane 10 units ahead. The MainCamera tag is what
		// Camera.main looks for.
		Camera c = Obj("Main Camera", null, 0, 0, -10).AddComponent<Camera>();
		c.orthographic = true;
		c.gameObject.tag = "MainCamera";
		return c;
	}

	static AudioSource Sound(string name, Transform parent)
	{
		return Obj(name, parent, 0, 0, 0).AddComponent<AudioSource>();
	}

	static ChampNationSplash Splash(string name, Transform parent, float x, float y)
	{
		ChampNationSplash s = Obj(name, parent, x, y, 0).AddComponent<ChampNationSplash>();
		// The name text sits one unit below the flag. Both children take the splash's name as a
		// prefix, e.g. Group1Name and Group1Flag, so GameObject.Find can tell the splashes apart.
		s.tms = new TextMesh[] { Text(name + "Name", s.transform, 0, -1, 0, "") };
		s.ren = Obj(name + "Flag", s.transform, 0, 0, 0).AddComponent<MeshRenderer>();
		return s;
	}

	// ---- Scenes

	static void Loading()
	{
		Cam2D();
		Obj("AdManager", null, 0, 0, 0).AddComponent<AdManager>();
		Loading loading = Obj("Loading", null, 0, 0, 0).AddComponent<Loading>();
		loading.bar = Obj("LoadingBar", loading.transform, 0, -3, 0).AddComponent<LoadingBar>();
		// tf is a child of LoadingBar, so scaling it to 10 by 0.3 leaves LoadingBar's own
		// transform at unit scale.
		loading.bar.tf = Obj("Bar", loading.bar.transform, 0, 0, 0).AddComponent<MeshRenderer>().transform;
		loading.bar.tf.localScale = new Vector3(10, 0.3f, 1);
		LoadingSpinner spinner = Obj("Spinner", loading.transform, 0, 0, 0).AddComponent<LoadingSpinner>();
		spinner.spinners = new Transform[] { Obj("SpinnerBall", spinner.transform, 0, 0, 0).transform };
		spinner.speeds = new float[] { 180f };
	}

	static void MainMenu()
	{
		Cam2D();
		MMController mm = Obj("MMController", null, 0, 0, 0).AddComponent<MMController>();
		Obj("Fader", mm.transform, 0, 0, 0).AddComponent<SceneFade>();
		mm.clickSound = Sound("ClickSound", mm.transform);
		mm.mainBar = Quad("MainBar", null, 0, 4, 0, 16, 1.5f);
		mm.title = Text("Title", mm.mainBar.transform, 0, 0, -0.1f, "");
		mm.circle = Obj("Circle", null, -6, 4, 0);
		mm.circle.AddComponent<MeshRenderer>();
		mm.ball = Obj("MenuBall", null, 6, -3, 0);
		mm.ball.AddComponent<MeshRenderer>();
		mm.ball.AddComponent<Glow>();
		mm.plane = Obj("Stadium", null, 0, 0, 20);
		mm.plane.AddComponent<StadiumWobble>();
		mm.anim = Obj("Anim", null, 0, 0, 0);
		// GameObject.Find and FindObjectsOfType skip inactive objects, so Anim stays out of
		// Program's searches until it is activated.
		mm.anim.SetActive(false);
		// Pane buttons wait off screen to the right; MMController rolls a pane in by -25.
		mm.main = Pane(new string[] { "FreeAction", "ChampAction", "ChallengeAction", "ShopAction" });
		mm.freeMode = Pane(new string[] { "FreeKickAction", "PenaltyKickAction", "BackAction" });
		mm.champMode = Pane(new string[] { "NewChampAction", "LoadChampAction", "BackAction" });
		// The label is a child placed 0.1 nearer the camera than the second champMode button. It
		// has no collider, so it does not block the ray that taps that button.
		Text("LoadChampLabel", mm.champMode[1].transform, 0, 0, -0.1f, "Load championship");
		mm.challengeMode = Pane(new string[] { "TimeAttackAction", "OneHitAction", "BackAction" });
		Button<MMButton>("HelpAction", null, -7, -4, 0, 1.5f);
		Button<MMButton>("AboutAction", null, -5, -4, 0, 1.5f);
		Button<MMButton>("PremiumAction", null, 7, -4, 0, 1.5f);
		Quad("GoToCashShop", null, 7, -2.5f, 0, 1.5f, 0.8f).AddComponent<GoToCashShop>();
	}

	static GameObject[] Pane(string[] methods)
	{
		GameObject[] pane = new GameObject[methods.Length];
		for (int i = 0; i < methods.Length; i++)
		{
			// Rows are 1.2 apart from y = 2 down: 2, 0.8, -0.4 and -1.6 for a four-button pane.
			// BackAction is in three panes; since Reaches needs an on-screen point, click reaches
			// only the copy in the pane that is rolled in.
			pane[i] = Button<MMButton>(methods[i], null, 25, 2 - 1.2f * i, 0).gameObject;
		}
		return pane;
	}

	static void CountryPick()
	{
		Cam2D();
		NationPickController np = Obj("NationPickController", null, 0, 0, 0).AddComponent<NationPickController>();
		np.gameObject.AddComponent<SceneFade>();
		np.splash = Splash("Nation", null, 0, 1);
		Button<NationPickButton>("PrevAction", null, -6, 1, 0, 2);
		Button<NationPickButton>("NextAction", null, 6, 1, 0, 2);
		Button<NationPickButton>("PickAction", null, 0, -2, 0);
		Button<NationPickButton>("BackAction", null, -6, -4, 0, 2);
		GameObject slide = Obj("PlayButtonSlide", null, 0, -3.5f, 0);
		// The play button hangs under PlayButtonSlide, so moving that empty parent carries the
		// button with it.
		np.pickButton = Quad("PlayButton", slide.transform, 0, 0, 0, 3, 0.8f).AddComponent<PickNationButton>();
	}

	/// <summary>
	/// The match at real sizes: goal line z = 0, goal 7.32 m by 2.44 m, penalty spot 11 m out,
	/// free kicks 18-25 m out; the camera rig carries the HUD, the swipe area and the overlays.
	/// </summary>
	static void Game()
	{
		GameController gc = Obj("GameController", null, 0, 0, 0).AddComponent<GameController>();
		gc.gameObject.AddComponent<SceneFade>();
		List<GameUIButton> buttons = new List<GameUIButton>();

		// Camera rig: the anchor sits behind the ball; the handle turns it.
		Transform anchor = Obj("CameraAnchor", null, 0, 1.8f, -24.5f).transform;
		// The anchor's place puts the camera 4.5 m behind the ball (z -24.5 against -20) and 1.8 m
		// above the ground.
		gc.mainCam = Obj("Main Camera", anchor, 0, 0, 0).AddComponent<Camera>();
		gc.mainCam.gameObject.tag = "MainCamera";
		Transform cam = gc.mainCam.transform;
		// The handle is a 0.12 square one metre ahead of the camera, up and to the left. As a
		// child of the camera it turns with it.
		gc.camController = Quad("CameraHandle", cam, -0.9f, 0.45f, 1, 0.12f, 0.12f).AddComponent<CameraRotationController>();
		gc.camController.rotatedCamera = cam;
		gc.camController.anchor = anchor;
		MTouchSCamController touch = Obj("TouchController", null, 0, 0, 0).AddComponent<MTouchSCamController>();
		touch.mainCam = gc.mainCam;
		// -1 sets every bit of the mask, so rays test all layers.
		touch.layerMask = -1;
		// The swipe area lies 3 m ahead, behind the HUD at 1 m. A ray through a HUD button
		// therefore meets the button first, and Reaches still counts that button as tappable.
		Quad("SwipeArea", cam, 0, 0, 3, 6.4f, 3.6f).AddComponent<SwipeController>();

		// HUD: each group is shown or hidden by the sign of its local z.
		gc.ballNumTextMesh = Text("BallNum", cam, 0, 0.5f, 1, "");
		Transform stats = Obj("Stats", cam, -0.7f, 0.4f, 1).transform;
		// Goals, Saved and Missed are stacked 0.06 apart, from the top down.
		gc.stats = new TextMesh[] { Text("Goals", stats, 0, 0, 0, "0"), Text("Saved", stats, 0, -0.06f, 0, "0"), Text("Missed", stats, 0, -0.12f, 0, "0") };
		Transform scores = Obj("Scores", cam, -0.7f, 0.3f, 1).transform;
		gc.scores = new TextMesh[] { Text("PlayerScore", scores, 0, 0, 0, "0"), Text("OpponentScore", scores, 0.2f, 0, 0, "0") };
		Transform points = Obj("Points", cam, -0.7f, 0.2f, 1).transform;
		gc.points = new TextMesh[] { Text("Clock", points, 0, 0, 0, ""), Text("TimeAttackGoals", points, 0, -0.06f, 0, "0") };
		// Text always adds a MeshRenderer, so points[0].renderer is never null here.
		gc.countDownMaterial = gc.points[0].renderer.material;
		Transform points2 = Obj("Points2", cam, -0.7f, 0.1f, 1).transform;
		gc.points2 = new TextMesh[] { Text("OneHitGoals", points2, 0, 0, 0, "0") };
		// The text starts 50 m up, well above the pitch, until it is moved.
		gc.timeText = Text("TimeText", null, 0, 50, 0, "+1");
		buttons.Add(Button<GameUIButton>("BackToMainAction", cam, 0.9f, 0.5f, 1, 0.15f, 0.08f));
		buttons.Add(Button<GameUIButton>("ResetAction", cam, 0.9f, 0.4f, 1, 0.15f, 0.08f));
		// The replay button stays hidden until a goal is scored.
		buttons.Add(Button<GameUIButton>("ReplayLast", cam, 0.9f, 0.3f, -1, 0.15f, 0.08f));
		// The replay button is the last one added, so the list's last entry is that button.
		gc.replayButton = buttons[buttons.Count - 1].transform;
		buttons.Add(Button<GameUIButton>("UpgradeAction", cam, 0.9f, 0.2f, 1, 0.15f, 0.08f));
		// CashShopButton is an empty parent with the button at its origin, so moving the parent
		// moves the button.
		gc.cashShopButton = Obj("CashShopButton", cam, 0.9f, 0.1f, 1).transform;
		buttons.Add(Button<GameUIButton>("GoToCashShopAction", gc.cashShopButton, 0, 0, 0, 0.15f, 0.08f));

		// Overlays and splashes, hidden behind the camera.
		gc.exitOverlay = Overlay("ExitOverlay", cam, "Exit to the menu?", buttons, "BackToMainConfirmAction", "BackToMainAction");
		gc.cashShopOverlay = Overlay("CashShopOverlay", cam, "Go to the cash shop?", buttons, "GoToCashShopConfirmAction", "GoToCashShopAction");
		gc.resetMatchOverlay = Overlay("ResetOverlay", cam, "Start the match again?", buttons, "ResetMatchConfirmation", "ResetAction");
		gc.upgradeOverlay = Overlay("UpgradeOverlay", cam, "Go to the upgrade shop?", buttons, "GoToUpgradeConfirmation", "UpgradeAction");
		// The help panel is up when the match opens and leaves the swipe area free.
		gc.helpOverlay = Obj("HelpOverlay", cam, 0, 0.3f, 0.95f).transform;
		Text("HelpText", gc.helpOverlay, 0, 0, 0, "Swipe the ball toward the goal");
		buttons.Add(Button<GameUIButton>("HideHelpAction", gc.helpOverlay, 0, -0.08f, 0, 0.15f, 0.06f));
		gc.opponentTurnOverlay = Obj("OpponentTurnOverlay", cam, 0, 0, -0.9f).transform;
		gc.opponentTurnOverlay.gameObject.AddComponent<MeshRenderer>();
		Text("OpponentTurnText", gc.opponentTurnOverlay, 0, 0.2f, -0.05f, "Opponent's turn");
		gc.opponentShotResult = Text("OpponentShotResult", gc.opponentTurnOverlay, 0, 0, -0.05f, "");
		gc.endgameOverlay = Quad("EndgameOverlay", cam, 0, 0, -0.9f, 2.2f, 1.3f).AddComponent<EndgameOverlayController>();
		gc.endgameOverlay.title = Text("EndTitle", gc.endgameOverlay.transform, 0, 0.2f, -0.05f, "");
		gc.endgameOverlay.score = Text("EndScore", gc.endgameOverlay.transform, 0, 0.1f, -0.05f, "");
		buttons.Add(Button<GameUIButton>("BackToChampAction", gc.endgameOverlay.transform, 0, -0.2f, -0.05f, 0.3f, 0.1f));
		gc.tieTextController = Text("TieText", cam, 0, 0.3f, -0.8f, "").gameObject.AddComponent<TieTextController>();
		// The controller's text field points at the TextMesh on its own object.
		gc.tieTextController.text = gc.tieTextController.GetComponent<TextMesh>();
		gc.goalSplash = Text("GoalSplash", cam, 0, 0.2f, -0.8f, "GOAL!").gameObject.AddComponent<GoalSplashController>();
		gc.missSplash = Text("MissSplash", cam, 0, 0.2f, -0.8f, "MISS!").gameObject.AddComponent<MissSplashController>();
		gc.defSplash = Text("DefSplash", cam, 0, 0.2f, -0.8f, "SAVED!").gameObject.AddComponent<DefSplashController>();
		gc.palec = Obj("Finger", cam, 0, -0.3f, -0.8f).AddComponent<PaluchControler>();

		// Replay camera off to the side, zoomed on the goal (the main rig out of view), with its own stop button.
		gc.replayCam = Obj("ReplayCam", null, 25, 3, -4).AddComponent<Camera>();
		// The look direction is (0, 1, -1) minus the camera's position (25, 3, -4), so the replay
		// camera aims at a point 1 m up, just in front of the goal line.
		gc.replayCam.transform.rotation = Quaternion.LookRotation(new Vector3(-25, -2, 3));
		// 30 degrees is half of Unity's default 60-degree field of view, which narrows the shot.
		gc.replayCam.fieldOfView = 30;
		// Program.OnScreen rejects disabled cameras, so StopReplay is not tappable until the
		// replay camera is enabled.
		gc.replayCam.enabled = false;
		buttons.Add(Button<GameUIButton>("StopReplay", gc.replayCam.transform, 0.35f, 0.2f, 1, 0.1f, 0.05f));
		// Overlay appends its yes and no buttons to this same list. menuButtons holds every
		// GameUIButton of the scene only because ToArray runs after all of them have been added.
		gc.menuButtons = buttons.ToArray();

		gc.whistle = Sound("Whistle", gc.transform);
		gc.ballHitSound = Sound("BallHitSound", gc.transform);
		gc.ballDefendSound = Sound("BallDefendSound", gc.transform);
		gc.ballGateSound = Sound("BallGateSound", gc.transform);
		gc.clickSound = Sound("ClickSound", gc.transform);
		gc.playerModelUniform = new Material();
		gc.keeperModelUniform = new Material();
		gc.playerSocks = new Material();
		gc.keeperSocks = new Material();
		gc.flagMaterial = new Material[] { new Material(), new Material() };
		gc.fieldRenderer = Obj("Field", null, 0, 0, -20).AddComponent<MeshRenderer>();
		Obj("Stadium", null, 0, 0, 10).AddComponent<StadiumWobble>();

		// Pitch: spots, the kicker and the wall (shown only for penalties).
		gc.penaltyBallPoint = Obj("PenaltySpot", null, 0, 0.11f, -11).transform;
		gc.freeKickArea = Obj("FreeKickArea", null, 0, 0.11f, -21.5f).transform;
		gc.freeKickArea.localScale = new Vector3(8, 1, 3.5f);
		// The kicker stands half a metre to the left of the ball's starting place at z -20 and 0.7
		// m behind it.
		gc.playerModel = Obj("Player", null, -0.5f, 0, -20.7f).AddComponent<Animation>();
		gc.wall = Obj("Wall", null, 0, 0, -10).AddComponent<WallController>();
		gc.wall.members = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Members stand 0.5 m apart at x -0.75, -0.25, 0.25 and 0.75, 0.9 m up and ten metres
			// from the goal line. They start inactive, so searches skip them.
			gc.wall.members[i] = Obj("WallMember", gc.wall.transform, -0.75f + 0.5f * i, 0.9f, 0);
			gc.wall.members[i].AddComponent<MeshRenderer>();
			gc.wall.members[i].SetActive(false);
		}

		// The balls after the controller, so GameController.Start places them before their own Start.
		gc.ball = Ball("Ball").AddComponent<BallController>();
		GameObject simBall = Ball("SimulationBall");
		// As a trigger, the simulation ball reports contacts but gets no physical collision
		// response. With its renderer off it is never drawn, so it can run beside the real ball
		// unseen.
		simBall.collider.isTrigger = true;
		simBall.renderer.enabled = false;
		gc.sim = simBall.AddComponent<SimulationBallController>();

		// The goal: posts and bar report hits, the trigger behind the line reports goals.
		foreach (GameObject post in new GameObject[] {
			Box("LeftPost", -3.72f, 1.22f, 0, 0.12f, 2.56f, 0.12f), Box("RightPost", 3.72f, 1.22f, 0, 0.12f, 2.56f, 0.12f),
			Box("Crossbar", 0, 2.5f, 0, 7.56f, 0.12f, 0.12f) })
		{
			// Each goal part is given the real ball's transform, not the simulation ball's.
			post.AddComponent<GateCollisionFeedback>().ball = gc.ball.transform;
		}
		// The trigger spans z 0.15 to 0.65, wholly behind the goal line, and matches the 7.32 by
		// 2.44 mouth.
		GameObject goal = Box("GoalTrigger", 0, 1.22f, 0.4f, 7.32f, 2.44f, 0.5f);
		goal.collider.isTrigger = true;
		goal.AddComponent<GoalTriggerFeedback>().ball = gc.ball.transform;

		// The keeper: hands catch (trigger), the body parries (solid).
		gc.keeper = Obj("Keeper", null, 0, 0, -0.5f).AddComponent<KeeperController>();
		gc.keeper.ball = gc.ball.transform;
		gc.keeper.sim = gc.sim;
		GameObject hands = Box("Hands", 0, 1.3f, -0.65f, 1.4f, 0.9f, 0.3f);
		// Box places the hands in world coordinates, and assigning a parent keeps the world
		// position. The hands therefore stay at z -0.65, 0.15 m in front of the keeper, rather
		// than being offset from it a second time; the body works the same way.
		hands.transform.parent = gc.keeper.transform;
		hands.collider.isTrigger = true;
		KeeperCollisionFeedback catcher = hands.AddComponent<KeeperCollisionFeedback>();
		catcher.keeper = gc.keeper;
		// Only the hands get stick and stickLoc; the body keeps the component's defaults and its
		// solid collider.
		catcher.stick = true;
		catcher.stickLoc = hands.transform;
		GameObject body = Box("Body", 0, 0.9f, -0.5f, 0.5f, 1.8f, 0.3f);
		body.transform.parent = gc.keeper.transform;
		body.AddComponent<KeeperCollisionFeedback>().keeper = gc.keeper;
	}

	static Transform Overlay(string name, Transform cam, string text, List<GameUIButton> buttons, string yes, string no)
	{
		// Text and buttons sit 0.05 nearer the camera than the panel, so once the overlay is
		// flipped in front, rays meet the buttons before the panel's collider.
		Transform o = Quad(name, cam, 0, 0, -0.9f, 2.2f, 1.3f).transform;
		Text(name + "Text", o, 0, 0.15f, -0.05f, text);
		buttons.Add(Button<GameUIButton>(yes, o, -0.3f, -0.15f, -0.05f, 0.4f, 0.12f));
		buttons.Add(Button<GameUIButton>(no, o, 0.3f, -0.15f, -0.05f, 0.4f, 0.12f));
		return o;
	}

	static GameObject Box(string name, float x, float y, float z, float w, float h, float d)
	{
		// Box makes only a collider, with no renderer, placed in world space.
		GameObject go = Obj(name, null, x, y, z);
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, d);
		return go;
	}

	/// <summary>A 0.22 m ball; its mass lets an ordinary swipe from the free-kick area reach the goal.</summary>
	static GameObject Ball(string name)
	{
		// y = 0.11 is the ball's radius (a default sphere collider of radius 0.5 scaled by 0.22),
		// so the ball rests on the ground at the 20 m free-kick place.
		GameObject go = Obj(name, null, 0, 0.11f, -20);
		go.transform.localScale = new Vector3(0.22f, 0.22f, 0.22f);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<SphereCollider>();
		go.AddComponent<Rigidbody>().mass = 0.15f;
		return go;
	}

	static void Championship()
	{
		Camera cam = Cam2D();
		ChampScreenController cs = Obj("ChampScreenController", null, 0, 0, 0).AddComponent<ChampScreenController>();
		cs.gameObject.AddComponent<SceneFade>();
		cs.clickSound = Sound("ClickSound", cs.transform);
		cs.mainCam = cam;
		cs.stageTextMesh = Text("Stage", null, 0, 4.3f, 0, "");
		// The shadow sits 0.05 right of and 0.05 below the stage text, and 0.1 farther from the
		// camera.
		cs.stageTextMeshShadow = Text("StageShadow", null, 0.05f, 4.25f, 0.1f, "");

		// Panels wait off screen at x = 15 until rolled in.
		cs.groupTransform = Obj("GroupPanel", null, 15, 0, 0).transform;
		cs.groupTextMesh = Text("GroupName", cs.groupTransform, 0, 3, 0, "");
		cs.groupSplashes = new ChampNationSplash[4];
		cs.groupScoreMeshes = new TextMesh[4];
		for (int i = 0; i < 4; i++)
		{
			// Group rows step down by 1.5 from y = 2: 2, 0.5, -1 and -2.5. Each row has a splash
			// at x -3 and points at x 3.
			cs.groupSplashes[i] = Splash("Group" + (i + 1), cs.groupTransform, -3, 2 - 1.5f * i);
			cs.groupScoreMeshes[i] = Text("Points" + (i + 1), cs.groupTransform, 3, 2 - 1.5f * i, 0, "");
		}
		cs.nextMatchTransform = Obj("NextMatchPanel", null, 15, 0, 0).transform;
		cs.currentMatchSplashes = new ChampNationSplash[] { Splash("Player", cs.nextMatchTransform, -4, 0), Splash("Opponent", cs.nextMatchTransform, 4, 0) };
		cs.playerScore = Text("PlayerWins", cs.nextMatchTransform, -1, 0, 0, "");
		cs.opponentScore = Text("OpponentWins", cs.nextMatchTransform, 1, 0, 0, "");
		cs.ladderTransform = Obj("LadderPanel", null, 15, 0, 0).transform;
		cs.ladderPhaseTextMesh = Text("LadderPhase", cs.ladderTransform, 0, 4, 0, "");
		// The bracket 8-4-2-1, built from the bottom so each parent is centred over its children.
		cs.qNodes = Nodes("Quarter", 8, -3.5f, cs.ladderTransform, null);
		cs.sNodes = Nodes("Semi", 4, -1.5f, cs.ladderTransform, cs.qNodes);
		cs.fNodes = Nodes("Final", 2, 0.5f, cs.ladderTransform, cs.sNodes);
		cs.cNode = Nodes("Champion", 1, 2.5f, cs.ladderTransform, cs.fNodes)[0];
		cs.playerNationIndicator = Obj("PlayerIndicator", cs.ladderTransform, 0, 0, -0.5f).AddComponent<Pulser>();
		cs.phaseDisplay = Text("PhaseDisplay", null, 0, -4.5f, 0, "").gameObject.AddComponent<CurrPhaseDisplay>();

		// Overlays in front of the camera; the init overlay blocks taps until it has faded.
		cs.initOverlay = Quad("InitOverlay", cam.transform, 0, 0, 0.5f, 18, 10).transform;
		Text("InitText", cs.initOverlay, 0, 0, -0.1f, "Championship");
		cs.backToMainConfirmation = Quad("BackToMainConfirmation", cam.transform, 0, 0, -0.6f, 10, 5).transform;
		Text("ConfirmText", cs.backToMainConfirmation, 0, 1, -0.1f, "Leave the championship?");
		Button<ChampButton>("SaveAndExitAction", cs.backToMainConfirmation, -3.5f, -1, -0.1f);
		Button<ChampButton>("ExitAction", cs.backToMainConfirmation, 0, -1, -0.1f);
		Button<ChampButton>("ToggleBackToMain", cs.backToMainConfirmation, 3.5f, -1, -0.1f);
		cs.eliminatedOverlay = Quad("EliminatedOverlay", cam.transform, 0, 0, -0.4f, 10, 5).transform;
		Text("EliminatedText", cs.eliminatedOverlay, 0, 0, -0.1f, "Eliminated!");
		// The continue button sits 1 ahead of the camera, so it is in front from the start.
		cs.continueButton = Button<ChampButton>("ContinueAction", cam.transform, 6, -4, 1).transform;
		// ToggleBackToMain also exists inside the confirmation, and click reaches whichever copy
		// is on screen and hit first.
		Button<ChampButton>("ToggleBackToMain", cam.transform, -7, 4, 1, 2);
		cs.winSplash = Obj("WinnerSplash", cam.transform, 0, 0, -2).AddComponent<WinnerSplash>();
		cs.winSplash.trophy = Obj("Trophy", cs.winSplash.transform, 0, 1, 0);
		cs.winSplash.trophy.AddComponent<MeshRenderer>();
		cs.winSplash.particles = Obj("Fireworks", cs.winSplash.transform, 0, 0, 0).AddComponent<ParticleSystem>();
		Text("WinnerText", cs.winSplash.transform, 0, -2, 0, "CHAMPIONS!");
		cs.winSplashSphere = Obj("WinnerFlag", null, 0, 0, 1);
		cs.winSplashSphere.AddComponent<MeshRenderer>();
		Obj("GoButton", null, 0, -8, 0);

		// Debug tools.
		Quad("AdvancePhase", cam.transform, -7, -4, 1, 1.5f, 0.8f).AddComponent<AdvancePhase>();
		Obj("MenuGUI", null, 0, 0, 0).AddComponent<MenuGUI>();
	}

	static ChampNode[] Nodes(string name, int count, float y, Transform ladder, ChampNode[] children)
	{
		ChampNode[] nodes = new ChampNode[count];
		for (int i = 0; i < count; i++)
		{
			// Nodes in every row get x = -7 + 2i, so the eight quarter nodes run from -7 to 7.
			nodes[i] = Obj(name + i, ladder, -7 + 2 * i, y, 0).AddComponent<ChampNode>();
			Obj(name + i + "Flag", nodes[i].transform, 0, 0, 0).AddComponent<MeshRenderer>();
			// Node i takes children 2i and 2i+1 from the row below, so semi node 1 gets quarter
			// nodes 2 and 3. Each child gets a back link in parentNode, so children must hold
			// twice count nodes. A bottom row gets an empty array rather than null.
			nodes[i].childrenNode = children == null ? new ChampNode[0] : new ChampNode[] { children[2 * i], children[2 * i + 1] };
			foreach (ChampNode child in nodes[i].childrenNode)
			{
				child.parentNode = nodes[i];
			}
		}
		return nodes;
	}

	static void CashShop()
	{
		Camera cam = Cam2D();
		CashShopController cs = Obj("CashShopController", null, 0, 0, 0).AddComponent<CashShopController>();
		cs.gameObject.AddComponent<SceneFade>();
		cs.pane = Obj("OfferPane", null, 0, 1, 0).AddComponent<PaneController>();
		Text("OfferText", cs.pane.transform, 0, 1, 0, "Disable ads");
		Quad("DisableAdsButton", cs.pane.transform, 0, 0, 0, 3, 0.8f).AddComponent<CashShopPaymentController>();
		cs.restoreButton = Quad("RestoreButton", null, 0, -2, 0, 3, 0.8f);
		cs.restoreButton.AddComponent<CashShopRestore>();
		cs.goBack = Quad("BackButton", null, -6, -4, 0, 2, 0.8f).AddComponent<GoBackFromCashShop>();
		// The 18 by 10 overlay starts 0.5 behind the camera.
		cs.overlay = Quad("Overlay", cam.transform, 0, 0, -0.5f, 18, 10);
		cs.overlayTM = Text("OverlayText", cs.overlay.transform, 0, 0, -0.1f, "");
	}

	static void Help()
	{
		Camera cam = Cam2D();
		HelpController help = Obj("HelpController", null, 0, 0, 0).AddComponent<HelpController>();
		help.gameObject.AddComponent<SceneFade>();
		// Page1 starts 5 ahead of the camera and Page2 5 behind it, so only the first page shows.
		help.panes = new Transform[] { Obj("Page1", cam.transform, 0, 0, 5).transform, Obj("Page2", cam.transform, 0, 0, -5).transform };
		Text("Page1Text", help.panes[0], 0, 1, 0, "Swipe toward the goal to kick");
		Text("Page2Text", help.panes[1], 0, 1, 0, "Beat the keeper and win the cup");
		help.tm = Text("PageNumber", null, 0, -3, 0, "");
		Button<HelpButton>("NextPageAction", null, 6, -4, 0, 2);
		Button<HelpButton>("BackToMainAction", null, -6, -4, 0, 2);
	}

	static void About()
	{
		Cam2D();
		Obj("AboutController", null, 0, 0, 0).AddComponent<AboutController>();
		// The screen-sized quad is the only collider in the scene, so every tap ray that hits
		// anything hits AboutScreen. The text 0.1 in front of it has no collider.
		GameObject screen = Quad("AboutScreen", null, 0, 0, 0, 17, 9.5f);
		screen.AddComponent<SceneFade>();
		screen.AddComponent<AboutButton>();
		Text("AboutText", null, 0, 0, -0.1f, "A football game of free kicks and penalties");
	}
}
