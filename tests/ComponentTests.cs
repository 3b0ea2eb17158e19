/*
 * Tests the smaller components one by one: those that belong to a booted scene are found there by
 * name, the rest are put on bare objects by Add, which makes a named GameObject and adds the
 * component. Host.Frame or Host.Run then advances the engine so the components' own code acts
 * before the checks.
 */
using UnityEngine;
using Xunit;

/// <summary>The loose components, in the scene they belong to, else on objects built here.</summary>
public class ComponentTests : GameTest
{
	static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	[Fact]
	public void LoadingBarAndSpinnerShowTheBootProgress()
	{
		Run("network off");
		Host.LoadFirst();
		Transform bar = Find("Bar").transform;
		// Straight after loading, the bar's x scale is 2 and its texture scale 0.2, ten to one,
		// the same ratio checked after the wait.
		Assert.Equal(2, bar.localScale.x, 3);
		Assert.Equal(0.2f, bar.renderer.material.mainTextureScale.x, 3);
		Run("wait 2.5");
		// No interstitial: the bar runs on toward 1 over the 5 s wait, its texture cropped alike.
		Assert.Equal(0.9f, bar.renderer.material.mainTextureScale.x, 1);
		Assert.Equal(10 * bar.renderer.material.mainTextureScale.x, bar.localScale.x, 3);
		Assert.Equal(90, Find("SpinnerBall").transform.localEulerAngles.z, 1);
	}

	[Fact]
	public void MenuBallGlowsAndTheStadiumWobbles()
	{
		Boot();
		Run("wait 0.5");
		Color c = Find("MenuBall").renderer.material.color;
		// Green follows PingPong of the clock over 0 to 1 and red is its complement; e.g. at 6.5 s
		// both are 0.5.
		Assert.Equal(Mathf.PingPong(Time.time, 1), c.g, 3);
		Assert.Equal(1 - c.g, c.r, 3);
		Assert.NotEqual(new Vector3(0, 0, 20), Find("Stadium").transform.position);
	}

	[Fact]
	public void DebugButtonsTurnRenderersAndCollidersOffAndOn()
	{
		Boot();
		Add<DisableAllRenderers>("Debug");
		Host.Frame();
		Renderer ball = Find("MenuBall").renderer;
		Run("gui RENOFF");
		Assert.False(ball.enabled);
		Run("gui RENON");
		Assert.True(ball.enabled);
		Run("gui COLOFF");
		Assert.False(Tappable("FreeAction"));
	}

	[Fact]
	public void PostSoundPlaysOnlyWhenTheMatchBallHitsAPost()
	{
		Boot();
		Application.LoadLevel("GameScene");
		Run("wait 1");
		Rigidbody other = Add<Rigidbody>("Other");
		other.gameObject.AddComponent<SphereCollider>();
		// The same shot at the left post from each body in turn: the plain one leaves the play
		// count at 0, the match ball takes it to 1.
		foreach (Rigidbody rb in new[] { other, Find("Ball").rigidbody })
		{
			rb.position = new Vector3(-3.72f, 1.5f, -2);
			rb.velocity = new Vector3(0, 0, 10);
			Run("wait 0.5");
			Assert.Equal(rb == other ? 0 : 1, Find("BallGateSound").GetComponent<AudioSource>().playCount);
		}
	}

	[Fact]
	public void CounterCountsSecondsUntilStopped()
	{
		Counter counter = Add<TextMesh>("Counter").gameObject.AddComponent<Counter>();
		Host.Run(1); // so a count from the start differs from the clock
		// Counting starts at 0 from this moment, not from the clock's 1 s; one second later it
		// stops, so the next second adds nothing.
		counter.Count(true);
		Assert.Equal("0", counter.GetComponent<TextMesh>().text);
		Host.Run(1);
		counter.Count(false);
		Host.Run(1);
		Assert.Equal(1, float.Parse(counter.GetComponent<TextMesh>().text), 1);
	}

	[Fact]
	public void PhaseDisplayStartsClearAndFadesInItsAnnouncement()
	{
		CurrPhaseDisplay display = Add<MeshRenderer>("Phase").gameObject.AddComponent<CurrPhaseDisplay>();
		display.gameObject.AddComponent<TextMesh>();
		Host.Frame();
		Assert.Equal(0, display.renderer.material.color.a);
		display.PhaseAnnounce("Finals!");
		Host.Run(2.1f);
		Assert.Equal("Finals!", display.GetComponent<TextMesh>().text);
		Assert.Equal(1, display.renderer.material.color.a);
		Assert.Equal(0, display.transform.position.x);
	}

	[Fact]
	public void RewardPopupSitsBeforeTheCameraAndATapResumesTheGame()
	{
		Camera cam = Add<Camera>("Cam");
		cam.orthographic = true;
		GameObject go = Add<BoxCollider>("Popup").gameObject;
		RewardPopup popup = go.AddComponent<RewardPopup>();
		popup.tm = go.AddComponent<TextMesh>();
		Assert.Equal(cam.transform, go.transform.parent);
		Assert.Equal(new Vector3(5, 5, 1), go.transform.localScale);
		popup.SetText("+100", 2);
		Assert.Equal(2.3005f, go.transform.localPosition.z, 4);
		Time.timeScale = 0;
		// A tap on the popup destroys it and sets time back to full speed from 0.
		Program.Tap(go);
		Assert.False(go);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PaneHidesItselfAndItsChildren()
	{
		GameObject pane = Add<MeshRenderer>("Pane").gameObject;
		Collider button = Add<BoxCollider>("Button");
		button.gameObject.AddComponent<MeshRenderer>();
		button.transform.parent = pane.transform;
		pane.AddComponent<PaneController>().Hide();
		// Hide reaches the child too: its renderer and its collider are off as well as the pane's
		// renderer.
		Assert.False(pane.renderer.enabled || button.renderer.enabled || button.enabled);
	}

	[Fact]
	public void KeeperAnimationThrowsAndMovesToTheDefendPoint()
	{
		AnimTmp keeper = Add<Animation>("Keeper").gameObject.AddComponent<AnimTmp>();
		Host.Frame();
		keeper.DefendAt(new Vector3(1, 1, 0));
		Host.Run(1.3f);
		Assert.Equal(new[] { "ready", "idle", "throw" }, keeper.animation.played);
		Assert.Equal(new Vector3(1, 1, 0), keeper.transform.position);
	}

	[Fact]
	public void AttractorPullsTheHipsHarderThanTheHands()
	{
		Attractor a = Add<Attractor>("Attractor");
		Rigidbody[] rbs = new Rigidbody[3];
		for (int i = 0; i < 3; i++)
		{
			rbs[i] = Add<Rigidbody>("Part");
			rbs[i].useGravity = false;
			rbs[i].position = new Vector3(1, 0, 0);
		}
		a.hips = rbs[0];
		a.left = rbs[1];
		a.right = rbs[2];
		Host.Run(0.1f);
		// The hips move further toward the attractor than either hand, and both hands, starting
		// alike, end alike.
		Assert.True(rbs[0].position.x < rbs[1].position.x && rbs[1].position.x < 1);
		Assert.Equal(rbs[1].position, rbs[2].position);
	}

	[Fact]
	public void TmpMakesEveryBodyBelowItKinematic()
	{
		tmp root = Add<Rigidbody>("Ragdoll").gameObject.AddComponent<tmp>();
		Add<Rigidbody>("Limb").transform.parent = root.transform;
		Host.Frame();
		// The count includes the root's own body, so one limb gives 2.
		Assert.Contains("FOUND 2 RBS", Log);
		Assert.True(root.rigidbody.isKinematic && root.transform.GetChild(0).rigidbody.isKinematic);
	}
}
