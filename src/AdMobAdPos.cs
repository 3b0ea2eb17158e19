/// <summary>
/// Banner position as AdMobUniversal names it; mapped to AdMobAdPlacement.
/// </summary>
public enum AdMobAdPos
{
	TopLeft,
	TopCenter,
	TopRight,
	Centered,
	BottomLeft,
	BottomCenter,
	BottomRight
}
