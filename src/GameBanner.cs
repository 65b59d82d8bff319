using UnityEngine;

/// <summary>
/// Where the banner screen draws the banner and its buttons, and where it loads their images from.
/// </summary>
public class GameBanner
{
	public Rect alBannerCoordinates;
	public Rect alBuyButtonCoordinates;
	public Rect alSkipButtonCoordinates;

	public string sURLMarketPage;
	public string sURLBackground;
	public string sURLBuyButton;
	public string sURLBuyButtonDown;
	public string sURLSkipButton;
	public string sURLSkipButtonDown;
}
