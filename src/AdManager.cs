/*
 * Holds the ad unit identifiers and switches ads on and off as the player moves between screens;
 * the ad calls here are skipped when Global.purchaseDone is set. Awake stores the component in the
 * static instance and, without a purchase, initializes AdMobUniversal and requests the entry
 * interstitial. EnteredMenu, EnteredShop, LeftShop and EnteredGame create or destroy the banner
 * and set AdMobUniversal.canShowInterstitial, which ShowInterstitial checks before displaying
 * anything.
 */
using UnityEngine;
using System;

public class AdManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake; AdMobUniversal calls RequestAgain through it after a failed load, and
    /// EnteredMenu schedules the show on it.
    /// </summary>
    public static AdManager instance;

    //identifiers
    public static string publisherId = "pub-0000000000000000";
    public static string entryInterstitial = "ca-app-pub-0000000000000000/0000000001";
    public static string gameInterstitial = "ca-app-pub-0000000000000000/0000000002";
    public static string banner = "ca-app-pub-0000000000000000/0000000003";
    public static float entryInterstitialDelay = 1.3f;
    /// <summary>
    /// Seconds EnteredMenu waits before showing; AdMobUniversal also copies it into
    /// interstitialDelay after an interstitial closes.
    /// </summary>
    public static float inGameInterstitialDelay = 1.3f;
    private float timeLimit = 5f;
    private float timeInterstitialLimit = 3f;
    private float timePassed = 0;
    private bool once = false;
    /// <summary>
    /// Only logged by ShowInterstitialAfterDelay; the actual wait comes from the caller's Invoke.
    /// </summary>
    public static float interstitialDelay = 0;
    /// <summary>
    /// True while a Req call is pending, so repeated load failures within 30 seconds schedule a
    /// single re-request.
    /// </summary>
    private bool locked = false;

    void Awake() {
        instance = this;
        if (!Global.purchaseDone) {
            Init();
        }
    }

    void Init() {
        // Keeps this object across scene loads, so the static instance and the rating callback
        // target stay valid after a scene change.
        DontDestroyOnLoad(gameObject);

        AdMobUniversal.Init(publisherId);
        AdMobUniversal.RequestInterstitial(entryInterstitial);
        Debug.Log("[ADMOB] requestInterstital: " + entryInterstitial);

        RatingAndroid.SetCallbackName(gameObject.name); //the gameObject that will recieve the event: AppRated()
    }


    public static void CreateBanner() {
        if (!Global.purchaseDone) {
            AdMobUniversal.CreateStandardBanner(banner, AdMobAdPos.TopCenter);
        }
    }

    /// <summary>
    /// Shows at once. Nothing appears unless canShowInterstitial is true, because ShowInterstitial
    /// checks that flag.
    /// </summary>
    public void ShowInterstitialAfterDelay() {//AdMob
        if (!Global.purchaseDone) {
            Debug.Log("[ADMOB] ShowInterstitialAfterDelay: " + interstitialDelay);
            AdMobUniversal.ShowInterstitial();
        }
    }

    /// <summary>
    /// Handles a rater choice. Any option other than "Rate" re-allows interstitials; with fewer
    /// than two recorded launches it leaves RaterShown at 0 and shows the ad, otherwise it sets
    /// RaterShown to 1. For example, LaunchCount 1 shows the ad and LaunchCount 3 does not.
    /// </summary>
    public void ButtonPressed(string option) {
        Debug.Log("TUTEJ_02");
        if (!Global.purchaseDone) {
            if (!option.Equals("Rate")) {
                AdMobUniversal.canShowInterstitial = true;
                PlayerPrefs.SetInt("RaterShown", 0);
                Debug.Log("[ADMOB] ShowInterstitial from rater");
                if (PlayerPrefs.GetInt("LaunchCount", 0) < 2) {
                    ShowInterstitialAfterDelay();
                } else {
                    PlayerPrefs.SetInt("RaterShown", 1);
                    Debug.Log("wanted to rate");
                }
            }
        }
    }

    /// <summary>
    /// Stores RaterShown as 1 in PlayerPrefs once the rating callback arrives.
    /// </summary>
    public void AppRated() {
        Debug.Log("[ADMOB] App rated");
        PlayerPrefs.SetInt("RaterShown", 1);
    }

    /// <summary>
    /// Schedules one Req 30 seconds later; while one is pending, further calls return at once.
    /// </summary>
    public void RequestAgain() {
        if (locked == true) {
            return;
        }
        locked = true;
        Invoke("Req", 30);
    }

    void Req() {
        if (!Global.purchaseDone) {
            AdMobUniversal.RequestInterstitial(gameInterstitial);
        }
        // Released even when the purchase check skipped the request, so a later failure can
        // schedule again.
        locked = false;
    }

    public void EnteredMenu() {
        if (!Global.purchaseDone) {
            CreateBanner();

            AdMobUniversal.canShowInterstitial = true;
            // The show is only scheduled if an interstitial is already loaded; otherwise the menu
            // just gets the banner.
            if(AdMobUniversal.IsInterstitialReady()) {
                instance.Invoke("ShowInterstitialAfterDelay", inGameInterstitialDelay);
            }
        }
    }

    public void EnteredShop() {
        if (!Global.purchaseDone) {
            // The shop and game screens drop the banner and block interstitials until the menu or
            // LeftShop re-enables them.
            AdMobUniversal.DestroyBanner();
            AdMobUniversal.canShowInterstitial = false;
        }
    }

    public void LeftShop() {
        if (!Global.purchaseDone) {
            CreateBanner();
            AdMobUniversal.canShowInterstitial = true;
        }
    }

    public void EnteredGame() {
        if (!Global.purchaseDone) {
            AdMobUniversal.DestroyBanner();
            AdMobUniversal.canShowInterstitial = false;
        }
    }
}
