/*
 * Wraps the AdMobAndroid plugin behind one static API for banners and interstitials and tracks
 * whether an interstitial is loaded. Init subscribes to the plugin's events once. Those handlers
 * set the loaded flag and raise this class's own events. After a failed load or a close they also
 * switch canShowInterstitial off and ask for a new ad. A close requests AdManager.gameInterstitial
 * at once, while a failure goes through AdManager.instance.RequestAgain, which waits 30 seconds.
 * Banner size is chosen from the screen's physical diagonal and its pixel width.
 */
using UnityEngine;

/// <summary>
/// A universal wrapper for iOS and Android AdMob banners and interstitials. All sizes reference iOS device dimensions.
/// </summary>
public static class AdMobUniversal {
    /// <summary>
    /// Cleared on every request and on close, and set only by the received event;
    /// IsInterstitialReady returns it.
    /// </summary>
    private static bool isInterstitialLoaded = false;
    public static event System.Action InterstitialReceivedEvent;
    public static event System.Action<string> InterstitialReceiveFailedEvent;
    public static event System.Action InterstitialClosedEvent;
    /// <summary>
    /// Gate checked by ShowInterstitial; AdManager sets it per screen, and failures and closes
    /// clear it.
    /// </summary>
    public static bool canShowInterstitial = false;
    /// <summary>
    /// Guards Init so the plugin handlers are attached and the plugin initialized only once, even
    /// if Init is called again.
    /// </summary>
    static bool initialized = false;

    public static void Init(string publisherId) {
        if (!initialized) {
            ListenForEvents();

            AdMobAndroid.init(publisherId);

            initialized = true;
        }
    }

    public static void CreateBanner(string adUnitId, AdMobAdType bannerType, AdMobAdPos position) {
        AdMobAndroid.createBanner(adUnitId, AdTypeToPlatformSpecific(bannerType), AdPosToPlatformSpecific(position));
    }

    public static void CreateStandardBanner(string adUnitId, AdMobAdPos position) {
        float screenInchSize = GetScreenInchSize();
        // The leaderboard is used only when the diagonal exceeds 6 inches and the width exceeds
        // 728 pixels. For example, 1200x1920 at 320 dpi measures about 7.1 inches and gets 728x90,
        // while 1080x1920 at 440 dpi measures about 5.0 inches and gets 320x50.
        AdMobAdType selectedAdType = screenInchSize > 6 && CanFitTabletBanner() ? AdMobAdType.Tablet728x90 : AdMobAdType.Phone320x50;
        AdMobAndroid.createBanner(adUnitId, AdTypeToPlatformSpecific(selectedAdType), AdPosToPlatformSpecific(position));
    }

    public static void DestroyBanner() {
        AdMobAndroid.destroyBanner();
    }

    public static void RequestInterstitial(string adUnitId) {
        // Marked not loaded before asking, so IsInterstitialReady stays false until this request's
        // received event arrives.
        isInterstitialLoaded = false;
        AdMobAndroid.requestInterstital(adUnitId);
    }

    public static bool IsInterstitialReady() {
        return isInterstitialLoaded;
    }

    public static void ShowInterstitial() {
        // Does nothing when blocked; whether an ad is loaded is not checked here.
        if (canShowInterstitial == true) {
            AdMobAndroid.displayInterstital();
        }
    }

    #region Private

    private static void ListenForEvents() {
        AdMobAndroidManager.interstitialReceivedAdEvent += InterstitialReceived;
        AdMobAndroidManager.interstitialFailedToReceiveAdEvent += InterstitialReceiveFailed;
        AdMobAndroidManager.interstitialDismissingScreenEvent += InterstitialClosed;
    }

    private static void InterstitialReceived() {
        Debug.Log("[AdMob] Interstitial received");
        isInterstitialLoaded = true;

        // The null check covers the case of no subscriber on the public event.
        if (InterstitialReceivedEvent != null)
            InterstitialReceivedEvent();
    }

    private static void InterstitialReceiveFailed(string error) {
        Debug.Log("[AdMob] Interstitial receive failed: " + error);
        if (InterstitialReceiveFailedEvent != null)
            InterstitialReceiveFailedEvent(error);

        // A failure blocks showing and hands the retry to AdManager, which relies on instance
        // having been set in its Awake.
        AdMobUniversal.canShowInterstitial = false;
        AdManager.instance.RequestAgain();
    }

    private static void InterstitialClosed() {
        Debug.Log("[AdMob] Interstitial closed");
        isInterstitialLoaded = false;
        if (InterstitialClosedEvent != null)
            InterstitialClosedEvent();

        AdMobUniversal.canShowInterstitial = false;
        // Resets the logged delay and starts loading the next in-game interstitial immediately.
        AdManager.interstitialDelay = AdManager.inGameInterstitialDelay;
        RequestInterstitial(AdManager.gameInterstitial);
    }

    private static float GetScreenInchSize() {
        float currentDpi = Screen.dpi;

        // hack for windebug (default dpi for win8 tablet)
        if (Mathf.Approximately(currentDpi, 0))
            currentDpi = 170;

        // When dpi is 0, 170 is used, so a 768x1024 screen measures 4.52 by 6.02 inches, a
        // diagonal of about 7.5.
        var heightInInches = Screen.height / currentDpi;
        var widthInInches = Screen.width / currentDpi;
        var screenInchSize = Mathf.Sqrt(Mathf.Pow(heightInInches, 2) + Mathf.Pow(widthInInches, 2));
        Debug.Log("widthInInches = " + screenInchSize);

        return screenInchSize;
    }

    private static bool CanFitTabletBanner() {
        bool willDisplayTabletBanner = false;
        // Strictly wider: a width of exactly 728 pixels gets the phone banner.
        if (Screen.width > 728) {
            willDisplayTabletBanner = true;
        }
        return willDisplayTabletBanner;
    }

    private static AdMobAdPlacement AdPosToPlatformSpecific(AdMobAdPos adPos) {
        switch (adPos) {
            case AdMobAdPos.BottomCenter: return AdMobAdPlacement.BottomCenter;
            case AdMobAdPos.BottomLeft: return AdMobAdPlacement.BottomLeft;
            case AdMobAdPos.BottomRight: return AdMobAdPlacement.BottomRight;
            case AdMobAdPos.Centered: return AdMobAdPlacement.Centered;
            case AdMobAdPos.TopCenter: return AdMobAdPlacement.TopCenter;
            case AdMobAdPos.TopLeft: return AdMobAdPlacement.TopLeft;
            case AdMobAdPos.TopRight: return AdMobAdPlacement.TopRight;
            // Any position value not listed, such as an out-of-range cast, throws.
            default: throw new System.Exception("Unrecognized position");
        }
    }

    private static AdMobAndroidAd AdTypeToPlatformSpecific(AdMobAdType adType) {
        switch (adType) {
            case AdMobAdType.Phone320x50: return AdMobAndroidAd.Banner;
            case AdMobAdType.Tablet300x250: return AdMobAndroidAd.IABMediumRectangle;
            case AdMobAdType.Tablet468x60: return AdMobAndroidAd.IABBanner;
            case AdMobAdType.Tablet728x90: return AdMobAndroidAd.IABLeaderboard;
            // Both smart banner orientations map to the same Android smart banner; unknown types
            // fall back to the phone banner.
            case AdMobAdType.SmartBannerPortrait:
            case AdMobAdType.SmartBannerLandscape: return AdMobAndroidAd.SmartBanner;
            default: return AdMobAndroidAd.Banner;
        }
    }

    #endregion
}
