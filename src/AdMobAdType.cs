/// <summary>
/// Banner size as AdMobUniversal names it; mapped to AdMobAndroidAd.
/// </summary>
public enum AdMobAdType
{
	Phone320x50,
	Tablet300x250,
	Tablet468x60,
	Tablet728x90,
	SmartBannerPortrait,
	SmartBannerLandscape
}
