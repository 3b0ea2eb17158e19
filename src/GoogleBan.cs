using UnityEngine;

public class GoogleBan {
	private static string PUBLIC_ID = "YOUR_ADMOB_PUBLISHER_ID"; //Get it from Ad manager

	
	private static AndroidJavaClass adMobJavaClass;
	private static bool notInitialized = true;
	private static bool showBannerAtStart = true;
	/// <summary>
	/// Only on Android, and only once; later calls do nothing.
	/// </summary>
	public static void initMePlease(){
		if(Application.platform==RuntimePlatform.Android && notInitialized==true){
			adMobJavaClass = new AndroidJavaClass("com.seldetix.soccer.AdMobUnityActivity");//This is the activity which handles ad loading
			adMobJavaClass.CallStatic("setupAdsStatic",PUBLIC_ID,showBannerAtStart);//static method is called.
			notInitialized=false;
		}
	}
	
	public static void hideBanner(){
		// Off Android adMobJavaClass stays null and there is no banner to hide.
		initMePlease();
		if(adMobJavaClass!=null) adMobJavaClass.CallStatic("hideAd");
	}
	
	public static void showBanner(){
		initMePlease();
		if(adMobJavaClass!=null) adMobJavaClass.CallStatic("showAd");
	}
}
