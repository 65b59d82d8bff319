/*
 * Shows a full-screen ad banner with Buy and Skip buttons, then loads the "Game" level. Start
 * shows the opening image, builds the banner layout in GetGameBanner and, when bGetBannerFromNet
 * is set, downloads five textures one after another. Otherwise it uses the Inspector textures at
 * once. bDownloadedImages decides whether OnGUI draws the buttons or only the current background
 * image. Game is loaded by Buy (after opening the store page), by Skip, by a failed background
 * download, or after 15 seconds if the banner is still not ready.
 */
using System.Collections;

using UnityEngine;


public class LoadingScreen : MonoBehaviour
{
    public Texture2D t2dOpeningBG;
    public Texture2D t2dLoadingBG;
    public Texture2D t2dCurrentBackgroundImage;
    GameBanner gbDetails;
    public Texture2D t2dBannerBackground;
    public Texture2D t2dBuyButton;
    public Texture2D t2dBuyDownButton;
    public Texture2D t2dSkipButton;
    public Texture2D t2dSkipDownButton;
    public GUISkin gsAdSkin;
    /// <summary>
    /// Becomes true once the banner textures are usable. OnGUI switches to the buttons and the
    /// timeout stops loading the level by itself.
    /// </summary>
    bool bDownloadedImages;

	/// <summary>
	/// Static and false by default, so no network requests are made unless some other code sets it
	/// first.
	/// </summary>
	public static bool bGetBannerFromNet = false;

    void Start()
    {
        t2dCurrentBackgroundImage = t2dOpeningBG;
        
        // Both coroutines run side by side. LoadBanner runs at once up to its first yield, through
        // GetBannerDetails, so gbDetails is set before the first OnGUI reads it.
        StartCoroutine(LoadBanner());
        StartCoroutine(LoadNextLevelTimed());
    }


    void OnGUI()
    {
        // The styles are reassigned on every OnGUI call, so textures that LoadBanner downloads
        // later show up without further work.
        GUI.skin = gsAdSkin;
        
        //GUIBackgrounds
        GUIStyle buyButton = GUI.skin.GetStyle("Buy");
        GUIStyle skipButton = GUI.skin.GetStyle("Skip");
        GUIStyle backgroundCache = GUI.skin.GetStyle("Background");
        
        //Buttons and backgrounds
        buyButton.normal.background = t2dBuyButton;
        buyButton.active.background = t2dBuyDownButton;
        skipButton.normal.background = t2dSkipButton;
        skipButton.active.background = t2dSkipDownButton;
        backgroundCache.normal.background = t2dBannerBackground;
        backgroundCache.active.background = t2dBannerBackground;
        
        //Rects
        Rect rectBuyButton = gbDetails.alBuyButtonCoordinates;
        Rect rectSkipButton = gbDetails.alSkipButtonCoordinates;
        Rect rectBanner = gbDetails.alBannerCoordinates;
        
        if (bDownloadedImages)
        {
            GUI.Label(rectBanner, string.Empty, backgroundCache);

            if (GUI.Button(rectBuyButton, string.Empty, buyButton))
            {
                // The image is swapped and the flag cleared before loading, so any further OnGUI
                // pass draws the loading image instead of the buttons.
                t2dCurrentBackgroundImage = t2dLoadingBG;
                bDownloadedImages = false;
                Application.OpenURL(gbDetails.sURLMarketPage);
                LoadNextLevel();
            }
            if (GUI.Button(rectSkipButton, string.Empty, skipButton))
            {
                t2dCurrentBackgroundImage = t2dLoadingBG;
                bDownloadedImages = false;
                LoadNextLevel();
            }
        }
        else
        {
            GUI.Label(rectBanner, t2dCurrentBackgroundImage);
        }
    }

    IEnumerator LoadBanner()
    {
        // Waits until GetBannerDetails finishes, one frame.
        yield return StartCoroutine(GetBannerDetails());
      	
		// When false, the else branch marks the banner ready at once with the Inspector textures.
		if(bGetBannerFromNet){
	        //LOAD BANNER DATA
	        WWW wwwBackgroundLoad = new WWW(gbDetails.sURLBackground);
	        // Each download waits for the one before it, so the five requests run in sequence.
	        yield return wwwBackgroundLoad;
	        t2dBannerBackground = wwwBackgroundLoad.texture;
	        
	        WWW wwwBuyButtonLoad = new WWW(gbDetails.sURLBuyButton);
	        yield return wwwBuyButtonLoad;
	        t2dBuyButton = wwwBuyButtonLoad.texture;
	        
	        WWW wwwBuyButtonDownLoad = new WWW(gbDetails.sURLBuyButtonDown);
	        yield return wwwBuyButtonDownLoad;
	        t2dBuyDownButton = wwwBuyButtonDownLoad.texture;
	
	        WWW wwwSkipButtonLoad = new WWW(gbDetails.sURLSkipButton);
	        yield return wwwSkipButtonLoad;
	        t2dSkipButton = wwwSkipButtonLoad.texture;
	        
	        WWW wwwSkipButtonDownLoad = new WWW(gbDetails.sURLSkipButtonDown);
	        yield return wwwSkipButtonDownLoad;
	        t2dSkipDownButton = wwwSkipButtonDownLoad.texture;
	        
	        
	        // Only the background download's error is checked. Success shows the banner and
	        // failure goes straight to the Game level.
	        if (wwwBackgroundLoad.error == null)
	        {
	            bDownloadedImages = true;
	        }
	        else
	        {
	            LoadNextLevel();
	        }
	        
	      }
	      else 
			bDownloadedImages = true;
    }

    IEnumerator GetBannerDetails()
    {
        gbDetails = GetGameBanner();
        yield return 0;
    }

    IEnumerator LoadNextLevelTimed()
    {
        // Fifteen-second timeout. If the banner is ready by then, nothing happens and the user's
        // button choice decides.
        yield return new WaitForSeconds(15.0f);
        
        if (!bDownloadedImages)
        {
            LoadNextLevel();
        }
        yield return 0;
    }

    void LoadNextLevel()
    {
        // Loads the Game scene by name in place of the current one.
        Application.LoadLevel("Game");
    }

    GameBanner GetGameBanner()
    {
        // All rectangles are fractions of the screen. On 1000x800 the Buy button is x=210, y=688,
        // w=580, h=87.44, and Skip sits top right at x=905, y=6.24, w=87.5, h=104.96.
        return new GameBanner
        {
            alBannerCoordinates = new Rect(0.0f, 0.0f, Screen.width, Screen.height),
            alBuyButtonCoordinates = new Rect(0.21f * Screen.width, 0.86f * Screen.height, Screen.width * 0.58f, Screen.height * 0.1093f),
            alSkipButtonCoordinates = new Rect(0.905f * Screen.width, 0.0078f * Screen.height, 0.0875f * Screen.width, 0.1312f * Screen.height),

            //MARKET URL
            sURLMarketPage = "http://itunes.apple.com/app/terrapets/id507039696?mt=8",
            //LOAD THIS FROM
            sURLBackground = "http://banners.example/Prototypes/bannertemp/BannerItself.png",
            //LOAD THIS FROM
            sURLBuyButton = "http://banners.example/Prototypes/bannertemp/PlayButton.png",
            //LOAD THIS FROM
            sURLBuyButtonDown = "http://banners.example/Prototypes/bannertemp/PlayButtonClick.png",
            //LOAD THIS FROM
            sURLSkipButton = "http://banners.example/Prototypes/bannertemp/SkipButton.png",
            //LOAD THIS FROM
            sURLSkipButtonDown = "http://banners.example/Prototypes/bannertemp/SkipButtonClick.png",
        };
    }
}
