/*
 * Runs the boot sequence. Awake counts launches in PlayerPrefs, initialises the managers and keeps
 * this object alive across the level load. Start then runs Load, which loads loadedLvl
 * asynchronously. Next it waits a bounded time for an interstitial ad, then destroys itself and
 * starts the main menu.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	
	public static string loadedLvl = "MainMenu";
	
	public LoadingBar bar;
	public static int launchCount;
	public static Loading instance;
	public static bool gameStarted;
	private float adLoadTimeout = 5f;
#region Implementation
	private float l_time;

	void Awake() {
		instance = this;
		// launch count
		launchCount = PlayerPrefs.GetInt("LaunchCount", 0) + 1;
		PlayerPrefs.SetInt("LaunchCount", launchCount);
		// managers
		RatingManager.Init();
		AnalyticsManager.Init();
		Notifications.Set();
		CashShopController.Init();
		// Without this the coroutine would die when the loaded level replaces the scene.
		DontDestroyOnLoad(gameObject);
		// progress bar
		bar.Init();
		bar.SetProgress(0.1f);
		l_time = Time.time;
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		bar.SetProgress(0.2f);
	}
	
	void Start() {
		StartCoroutine("Load");
	}
	
	private IEnumerator Load() {
		Debug.Log("Load");		
		AsyncOperation l_asyncOp = Application.LoadLevelAsync(loadedLvl);
		while (!l_asyncOp.isDone) {
			// Maps load progress 0..1 onto bar values 0.2..0.8.
			bar.SetProgress( l_asyncOp.progress * 0.6f + 0.2f);
			yield return null;
		}
		yield return StartCoroutine("WaitForInterstitialCache");
	}
	
	IEnumerator WaitForInterstitialCache()
	{
		Debug.Log("[Loader] Waiting for interstitial");
		float t_timeout = adLoadTimeout;
		while ((!AdMobUniversal.IsInterstitialReady()) && (t_timeout > 0))
		{
			// Maps the remaining timeout onto the last fifth of the bar. Example: t 5 gives 0.8, t
			// 2.5 gives 0.9 and t 0 gives 1.0.
			bar.SetProgress(1 - t_timeout/adLoadTimeout * 0.2f);
			t_timeout -= Time.deltaTime;
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		Destroy( gameObject );
		gameStarted = true;
		MMController.instance.StartRoll();
		AdManager.interstitialDelay = AdManager.entryInterstitialDelay;
		AdManager.instance.EnteredMenu();
		Debug.Log("[Loader] Self destructing");
	}
#endregion
}
