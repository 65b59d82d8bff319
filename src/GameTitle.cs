/*
 * Shows the title screen and hands control to the main menu on the first touch or left click.
 * Start restores the sound and music flags from PlayerPrefs, writing 1 (on) when a key is missing,
 * and starts the music if it is on. It then sizes the background to the screen, makes sure the
 * achievement keys exist and calls BoxesGame.ReadAchievementStatus. While bEnabled is true, Update
 * waits for input and OnGUI draws the title and blinks the tap-to-start texture. EnableTitleScreen
 * turns the flag and both textures on or off together.
 */
using UnityEngine;

[RequireComponent (typeof(GUITexture))]
public class GameTitle : MonoBehaviour {

    public GUISkin skin;
    public GUITexture guiTextureTitleBackground;
    public GUITexture guiTextureTabToStart;
    public MainMenu mainMenu;

    /// <summary>
    /// Blink interval in seconds: the tap-to-start texture stays on for 0.3 s, then off for 0.3 s.
    /// </summary>
    float fTabToStartLabelTimeValue = 0.3f;
    float fTabToStartLabelTimer;

	public bool bEnabled=true;

    Rect rectBOXEStitle;
	public AudioSource auMusic;
	
	// Use this for initialization
	void Start ()
	{
		//NO SCREEN DARKEN
	    iPhoneSettings.screenCanDarken = false;
        if(PlayerPrefs.HasKey("IsSound"))
        {
            if(PlayerPrefs.GetInt("IsSound") == 1)
            {
                BoxesGame.bEnableSounds = true;
            }
            else
            {
                BoxesGame.bEnableSounds = false;
            }
        }
        else
        {
            // A missing key counts as sound on and is stored as 1, so later launches take the
            // HasKey branch.
            PlayerPrefs.SetInt("IsSound", 1);
            BoxesGame.bEnableSounds = true;
        }
        
        if(PlayerPrefs.HasKey("IsMusic"))
        {
            if(PlayerPrefs.GetInt("IsMusic") == 1)
            {
                BoxesGame.bEnableMusic = true;
                // Play only when not already playing, so a track that is running is not restarted.
                if (!auMusic.isPlaying)
                    auMusic.Play();
            }
            else
            {
                BoxesGame.bEnableMusic = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("IsMusic", 1);
            BoxesGame.bEnableMusic = true;
            if (!auMusic.isPlaying)
                auMusic.Play();
        }

        // The inset is centred on the texture's anchor point and is the size of the whole screen;
        // on 960x640 it is (-480, -320, 960, 640). Integer division rounds odd sizes, so 1025 wide
        // gives -512.
        Rect rectBackgroundPosition = new Rect(-Screen.width / 2, -Screen.height / 2
            , Screen.width, Screen.height);

        guiTextureTitleBackground.pixelInset = rectBackgroundPosition;

        // The title rectangle is given as fractions of the screen; on 1000x800 it is x=10, y=640,
        // w=390, h=127.52.
        rectBOXEStitle = new Rect(Screen.width*0.01f, Screen.height*0.8f, Screen.width*0.39f, Screen.height*0.1594f);
        fTabToStartLabelTimer = Time.time;

        // SCORE ARRANGEMENT
        for (int i = 0; i < 17; i++)
        {
            // Only missing keys are set to 0, so existing achievement progress is kept for
            // ReadAchievementStatus to read.
            if (!PlayerPrefs.HasKey("Achievement" + i))
            {
                PlayerPrefs.SetInt("Achievement" + i, 0);
            }
        }
        BoxesGame.ReadAchievementStatus();

	}

    // Update is called once per frame
    void Update()
    {
        // After the first input the screen stays inert until EnableTitleScreen is set true again.
        if (!bEnabled) return;
        // Touch is used on mobile and the left mouse button elsewhere. touchCount stays above zero
        // while a finger is down, but clearing bEnabled stops later frames from acting again.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // DETECT EVENTS
            if (Input.touchCount > 0)
            {
                bEnabled = false;
                mainMenu.EnableMainMenu = true;

                guiTextureTabToStart.enabled = false;
                guiTextureTitleBackground.enabled = false;
            }
        }
        else
        {
            // DETECT EVENTS
            if (Input.GetMouseButtonDown(0))
            {
                bEnabled = false;
                mainMenu.EnableMainMenu = true;

                guiTextureTabToStart.enabled = false;
                guiTextureTitleBackground.enabled = false;
            }
        }
      
    }


    void OnGUI()
    {
        // While disabled, the title label is not drawn and the blink timer stops.
        if (!bEnabled) return;
        
        GUI.skin = skin; // skin should select on Inspector
        GUI.Label(rectBOXEStitle, string.Empty, "BOXES_TITLE");
        // draw tab to start
        if (fTabToStartLabelTimer + fTabToStartLabelTimeValue < Time.time)
        {
            guiTextureTabToStart.enabled = !guiTextureTabToStart.enabled;
            fTabToStartLabelTimer = Time.time;
        }
    }

    public bool EnableTitleScreen
    {
        get {
            return bEnabled;
        }

        set
        {
            guiTextureTabToStart.enabled = value;
            guiTextureTitleBackground.enabled = value;

            bEnabled = value;
        }
    }
}
