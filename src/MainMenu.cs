using UnityEngine;
using System.Collections;

/// <summary>
/// Main menu.
/// Also it used to init OpenFeint and Apsalar analytic plugin for the first time.
/// </summary>
public class MainMenu : MonoBehaviour {
	//The client application name managed by OpenFeint.
	private const string appName = "Boxes";
	//The client application key managed by OpenFeint.
	private const string key = "YOUR_OPENFEINT_KEY";
	//The client application secret key managed by OpenFeint.
	private const string secret = "YOUR_OPENFEINT_SECRET";
	//The client application id leaderboard managed by OpenFeint.
	private const string id = "YOUR_OPENFEINT_APP_ID";
	

	//The Status of menu.
	public enum Menu_Status {MAIN_MENU, HELP, OPTIONS, SCORES, ACHIEVEMENTS, CREDITS, PLAY};
	public Menu_Status EN_Status;
	//Main skin for Big Screens 
	public GUISkin skin;
	//Skin for small screens
	public GUISkin skinSmallScreens;
	//The main menu background
	public GUITexture guiTextureMainMenuBackground;
	//The swipe control script to be used in achievements menu
	public SwipeControl swipeControl;
	//The game manager script.
	public GameManager gameManager;
	//The In game GUI script.
	public InGame inGameGUI;
	//The game camera.
	public Camera cam;
	//Sound effect array.
	public AudioSource[] auaSounds;
	//Sound effect music.
	public AudioSource auMusic;
	
	//The rectangle of the title that appear in the main menu.
	private Rect rectBOXEStitle;
	//The rectangle of play button.
	private Rect rectPlayButton;
	//The rectangle of options button.
	private Rect rectOptionsButton;
	//The rectangle of help button.
	private Rect rectHelpButton;
	//The rectangle of scores button.
	private Rect rectScoresButton;
	//The rectangle of achievements button.
	private Rect rectAchievementsButton;
	//The rectangle of credits button.
	private Rect rectCreditsButton;
	//The rectangle of Back button.
	public Rect rectBackButton;
	
	//The rectangle of the control button that appear only in modern devices.
	private Rect rectControlButton;
	//The rectangle of the sound button.
	private Rect rectSoundButton;
	//The rectangle of the music button.
	private Rect rectMusicButton;
	//The rectangle of the box of the control options.
	private Rect rectOptionBoxForControl;
	//The rectangle of the box of the sound options.
	private Rect rectOptionBoxForSound;
	//The rectangle of the box of the music options.
	private Rect rectOptionBoxForMusic;
	
	//The rectangle of the achievement label that show a current status of the achievement by index.
	private Rect rectAchievementLabel;
	//Array of achieved badges.
	public Texture[] taAchieved;
	//Array of incomplete badges.
	public Texture[] taIncomplete;
	
	//The ApsalarPlugin  to be used in analytics.
	private ApsalarPlugin apsalar;
	//The CFAdvertisement script to be used in Ads.
	public CFAdvertisement cfAdSystem;

	//Enable the main menu and disable the game play.
	public bool bEnableMainMenu;
	//Move the back slider button to the right.
	public bool bMoveForwardSliderBackButton;
	//Move the back silder buttom to the left.
	public bool bMoveBackwardSliderBackButton;
	//The slider back button sequence is completed.
	public bool bSliderBackButtonOK;
	//Milliseconds required to calculate animation speed off the back slider.
	private float fSliderBackButtonTimeValue = 0.001f;
	//The timer value off the back slider animation.
	private float fSliderBackButtonTimer;
	//The scene to be played in the next step.
	public Menu_Status en_LoadingSecene;
	
	//The variable to be used to store the previous play button position before starting the animation.
	private float fLastPosition_Play_Y;
	//The variable to be used to store the previous achievements button position before starting the animation.
	private float fLastPosition_Achievements_Y;
	//The variable to be used to store the previous options button position before starting the animation.
	private float fLastPosition_Options_X;
	//The variable to be used to store the previous scores button position before starting the animation.
	private float fLastPosition_Scores_X;

	//The variable to be used to store the widden the help button before starting the animation.
	private float fMaxWidth_Help;
	//The variable to be used to store the height-length the help button before starting the animation.	
	private float fMaxHeight_Help;
	
	//The animation of the main menu buttons goes forward.
	public bool bForwardMainMenuAnimation;
	//Millisecond quantity required to calculate animation speed off the main menu buttons.
	private float fMainMenuAnimTimeValue = 0.01f;
	//The timer off the main menu animation.
	private float fMainMenuAnimTimer;
	//The animation going backword of the main menu is completed.
	public bool bAnimMaimMenu_OK;
	//The play button on animation is completed.
	private bool bOKPlayButtonAnim;
	//The achievements button on animation is completed.
	private bool bOKAchievementsButtonAnim;
	//The scores button on animation is completed.
	private bool bOKScoresButtonAnim;
	//The options button on animation is completed.
	private bool bOKOptionsButtonAnim;
	//The help button on animation is completed.
	private bool bOKHelpButtonAnim;
	
	//The millisecond to calculate animation speed.
	private float fAnimTimeValue = 0.1f;
	//The animation timer.
	private float fAnimTimer;
	//The achieved badge animation current index.
	private int iCurrentIdAchieved;
	//The incomplete badge animation current index.
	private int iCurrentIdIncomplete;
	
	//The openfeint is set the apsalar's info is completed.
	private bool bOpenfeintSetApsalarInfo;
	//Flag to check if the apsalar SDK is set or not.
	private bool bInitApsalar;
	//Close music event
	private bool bClosedMusicForApsalar;
	//Close sound event
	private bool bClosedSoundForApsalar;
	//API key for apsalar SDK.
	private string sApsalarApikey = "YOUR_APSALAR_API_KEY";
	//Secret key for apsalar SDK.
	private string sApsalarSecretKey = "YOUR_APSALAR_SECRET_KEY";
	//The OpenFeint object to be used for establish leader boards and achievements.
	private static OpenFeintFacade openFeint;
	
	void Awake ()
	{
	}
	
	/// <summary>
	/// Set up some variables before starting the game.
	/// </summary>
	void Start ()
	{
		//Identify the start up state of the menu.
		EN_Status = Menu_Status.MAIN_MENU;
		
		//Set the default width and high on the play button.
		rectPlayButton = new Rect (Screen.width * 0.36f, Screen.height * 0.14f, Screen.width * 0.2833f, Screen.height * 0.15468f);
		//Set the default width and high on the options button.
		rectOptionsButton = new Rect (Screen.width * 0.02f, Screen.height * 0.36f, Screen.width * 0.2833f, Screen.height * 0.15468f);
		//Set the default width and high on the help button.
		rectHelpButton = new Rect (Screen.width * 0.36f, Screen.height * 0.36f, Screen.width * 0.2833f, Screen.height * 0.15468f);
		//Set the default width and high on the scores button.
		rectScoresButton = new Rect (Screen.width * 0.70f, Screen.height * 0.36f, Screen.width * 0.2833f, Screen.height * 0.15468f);
		//Set the default width and high on the achievements button.
		rectAchievementsButton = new Rect (Screen.width * 0.295f, Screen.height * 0.58f, Screen.width * 0.4125f, Screen.height * 0.15468f);
		//Set the default width and high on the credits button.
		rectCreditsButton = new Rect (Screen.width, Screen.height * 0.8f, 272f, 99f);
		
		//Set the default width and high on the back button.
		rectBackButton = new Rect (Screen.width, Screen.height * 0.8f, Screen.width * 0.2833f, Screen.height * 0.15468f);
		
		//Set the default width and high on the control button that appear only in modern devices.
		rectControlButton = new Rect (Screen.width * 0.1f, Screen.height * 0.15f, Screen.width * 0.2833f, Screen.height * 0.15468f);
		//Set the default width and high on the sound button.
		rectSoundButton = new Rect (Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.2833f, Screen.height * 0.15468f);
		//Set the default width and high on the music button.
		rectMusicButton = new Rect (Screen.width * 0.1f, Screen.height * 0.44f, Screen.width * 0.2833f, Screen.height * 0.15468f);
		
		//Set the default width and high on the option box of the control options.
		rectOptionBoxForControl = new Rect (Screen.width * 0.42f, Screen.height * 0.16f, Screen.width * 0.4125f, Screen.height * 0.1281f);
		//Set the default width and high on the option box of the sound options.
		rectOptionBoxForSound = new Rect (Screen.width * 0.42f, Screen.height * 0.21f, Screen.width * 0.4125f, Screen.height * 0.1281f);
		//Set the default width and high on the option box of the music options.
		rectOptionBoxForMusic = new Rect (Screen.width * 0.42f, Screen.height * 0.45f, Screen.width * 0.4125f, Screen.height * 0.1281f);
		
		//Set the default width and high on the achievement label.
		rectAchievementLabel = new Rect (Screen.width * 0.295f, Screen.height * 0.04f, Screen.width * 0.427f, Screen.height * 0.1546f);
		
		//Set the default values of the background texture width and high.
		Rect inset = new Rect (-(Screen.width / 2), -(Screen.height / 2), Screen.width, Screen.height);
		// The inset is centred on the GUITexture's position and covers the whole screen.
		guiTextureMainMenuBackground.pixelInset = inset;
		
		//Set the default width and high on the title GUI texture.
		rectBOXEStitle = new Rect (Screen.width * 0.01f, Screen.height * 0.8f, Screen.width * 0.3896f, Screen.height * 0.1594f);
		
		//Veriable to store initial positions of the menu buttons.
		fLastPosition_Play_Y =		rectPlayButton.y;
		// These are the resting positions the forward animation returns each button to. They must
		// be captured before any animation moves the buttons.
		fLastPosition_Achievements_Y=	rectAchievementsButton.y;
		fLastPosition_Options_X =	rectOptionsButton.x;
		fLastPosition_Scores_X =	rectScoresButton.x;
		
		// The full Help size is kept here, because the animation overwrites the rect's width and
		// height.
		fMaxWidth_Help =		rectHelpButton.width;
		fMaxHeight_Help =	rectHelpButton.height;
		
		//Open Feint object.
		openFeint = new OpenFeintFacade ();
		// The facade is static and is also published to BoxesGame, so other scripts use the same
		// instance.
		BoxesGame.openfeint = openFeint;

		//Apsalar is used to record analytics for us.
		apsalar = new ApsalarPlugin ();		
		apsalar.InitializeApsalar ();
		
		// Marks that the analytics plugin has been initialised.
		bInitApsalar = true;
		
		//setup ads
		GameObject goAdsManager = GameObject.Find ("AdsManager");
		// The ads manager is optional. When it is present, it shares the same analytics object.
		if (goAdsManager != null) {
			cfAdSystem = GameObject.Find ("AdsManager").GetComponent<CFAdvertisement> ();
		}
		
		if (cfAdSystem != null) {
			cfAdSystem.apsalar = apsalar;
		}
		
		InitOpenFeint ();
		
		//Disable the menu background if it's necessary.
		if (!bEnableMainMenu) {
			// The background stays hidden while gameplay is shown first.
			guiTextureMainMenuBackground.gameObject.active = false;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="MainMenu"/> enable main menu.
	/// </summary>
	/// <value>
	/// <c>true</c> if enable main menu; otherwise, <c>false</c>.
	/// </value>
	public bool EnableMainMenu {
		get { return bEnableMainMenu; }
		set {
			bEnableMainMenu = value;
			// The menu, the in-game GUI and the game manager are kept mutually exclusive through
			// this single flag.
			inGameGUI.EnableInGameGUI = !value;
			gameManager.EnableGameManager = !value;
			guiTextureMainMenuBackground.gameObject.active = value;
			
			bMoveForwardSliderBackButton = value;
			
			//Reset everything the first time
			EN_Status = Menu_Status.MAIN_MENU;
			// Keep the pending scene equal to the current one, so a leftover target cannot switch
			// scenes on the next slider completion.
			en_LoadingSecene = EN_Status;
			
			//Reset the main menu buttons position.
			rectPlayButton.y = -rectPlayButton.height;
			rectAchievementsButton.y = Screen.height + rectAchievementsButton.height;
			rectOptionsButton.x = -rectOptionsButton.width;
			rectScoresButton.x = Screen.width + rectScoresButton.width;
			
			// Collapse Help to a 1x1 point inside its resting rect. The forward animation grows it
			// outward from there.
			rectHelpButton.x = Screen.width * 0.36f + 136;
			rectHelpButton.y = Screen.height * 0.36f + 50;
			rectHelpButton.width = 1;
			rectHelpButton.height = 1;
            
            bForwardMainMenuAnimation = value;
			
			if (value == false) {
				// The in-game GUI gets the analytics object only when the menu is turned off,
				// because that is when it takes over.
				inGameGUI.apsalar = apsalar;
			}
		}
	}
	
	/// <summary>
	/// Inits the open feint.
	/// </summary>
	public void InitOpenFeint () {
		// Initialise OpenFeint only on a device, and only if it is neither logged in nor already
		// initialised.
		if (!Application.isEditor && !openFeint.isUserLoggedIn() && !openFeint.isInitialized())
			openFeint.Init (appName, key, secret, id, OF_ClientType.Android);
	}
	
	/// <summary>
	/// Main menu logic.
	/// </summary>
	void OnGUI ()
	{
		///Note: All code movements and animation speeds are adjustment manually until this process reach perfection.
		
		//Not allow main menu to operate.
		if (!bEnableMainMenu) {
			return;
		}
		
		//Reset the GUI skin if the device screen width is small than 900 (modern devices).
		if (Screen.width < 900) {
			// Screens narrower than 900 px use the small skin, and all other screens use the main
			// skin. The skin is picked on every OnGUI call.
			GUI.skin = skinSmallScreens;
		} else {
			GUI.skin = skin;
		}
		
		//Forward movement off the back slider button.
		if (bMoveForwardSliderBackButton && fSliderBackButtonTimer + fSliderBackButtonTimeValue < Time.time) {
			// The slider moves 20 px per step until its x is at most 76% of the screen width. For
			// example, on a 1000 px wide screen it travels from 1000 to 760, which takes 12 steps.
			if (rectBackButton.x > (0.76f * Screen.width)) {
				rectBackButton.x -= 20f;
			} else {
				bMoveForwardSliderBackButton = false;
			}
			fSliderBackButtonTimer = Time.time;
		}
		
		//Backward movement off the back slider button.
		if (bMoveBackwardSliderBackButton && fSliderBackButtonTimer + fSliderBackButtonTimeValue < Time.time) {
			// bSliderBackButtonOK becomes true only on the step that finds the button already at
			// or past the right edge.
			if (rectBackButton.x < Screen.width) {
				rectBackButton.x += 20f;
				bSliderBackButtonOK = false;
			} else {
				bMoveBackwardSliderBackButton = false;
				bSliderBackButtonOK = true;
			}
			fSliderBackButtonTimer = Time.time;
		}


		
		//Forward movement animation of the main menu buttons.
		if (bForwardMainMenuAnimation && !bAnimMaimMenu_OK) {
            if (fMainMenuAnimTimer + fMainMenuAnimTimeValue < Time.time) {
				
                // Play starts one button height above the screen (set in the EnableMainMenu
                // setter). It drops 80 px per tick and then snaps to its saved y. For example,
                // with a 100 px tall button it starts at -100 and needs about 100 + target y over
                // 80 ticks.
                if (fLastPosition_Play_Y > rectPlayButton.y) {
					rectPlayButton.y += 80f;
                    bAnimMaimMenu_OK = false;
                } else {
                    rectPlayButton.y = fLastPosition_Play_Y;
                }
				
                // Achievements rises from below the screen, Options slides in from the left and
                // Scores slides in from the right. Each moves 80 px per tick and then snaps to its
                // saved position.
                if (fLastPosition_Achievements_Y < rectAchievementsButton.y) {
					rectAchievementsButton.y -= 80f;
                } else {
                    rectAchievementsButton.y = fLastPosition_Achievements_Y;
                }
				
                if (fLastPosition_Options_X > rectOptionsButton.x) {
					rectOptionsButton.x += 80f;
                } else {
                    rectOptionsButton.x = fLastPosition_Options_X;
                }
				
                if (fLastPosition_Scores_X < rectScoresButton.x) {
					rectScoresButton.x -= 80f;
                } else {
                    rectScoresButton.x = fLastPosition_Scores_X;
                }
				
				// Help grows until it reaches the width saved in Start, then snaps to its exact
				// size and resting position. This hides any overshoot from the fixed 54 px step.
				if (rectHelpButton.width < fMaxWidth_Help) {
					rectHelpButton.width += 54f;
					rectHelpButton.height += 20f;
					// Shifting x by half the width step (27 of 54) and y by half the height step
					// (10 of 20) keeps the button centred while it grows.
					rectHelpButton.x -= 27f;
					rectHelpButton.y -= 10f;
				} else {
					rectHelpButton.width = fMaxWidth_Help;
					rectHelpButton.height = fMaxHeight_Help;
					
					rectHelpButton.x = Screen.width * 0.36f;
					rectHelpButton.y = Screen.height * 0.36f;
				}
				fMainMenuAnimTimer = Time.time;
			}
				
		//Backward movement animation of the main menu buttons.
		} else if (!bAnimMaimMenu_OK && fMainMenuAnimTimer + fMainMenuAnimTimeValue < Time.time) {
				
			// Each button leaves the same way it entered. Once it is fully off screen it is pinned
			// at its off-screen position.
			if (rectPlayButton.y > -rectPlayButton.height) {
				rectPlayButton.y -= 80f;
			} else {
				bOKPlayButtonAnim = true;
				rectPlayButton.y = -rectPlayButton.height;
			}
				
			if (rectAchievementsButton.y < Screen.height + rectAchievementsButton.height) {
				rectAchievementsButton.y += 80f;
			} else {
				rectAchievementsButton.y = Screen.height + rectAchievementsButton.height;
				bOKAchievementsButtonAnim = true;
			}
				
			if (rectOptionsButton.x > -rectOptionsButton.width) {
				rectOptionsButton.x -= 80f;
			} else {
				bOKOptionsButtonAnim = true;
				rectOptionsButton.x = -rectOptionsButton.width;
			}
				
			if (rectScoresButton.x < Screen.width + rectScoresButton.width) {
				rectScoresButton.x += 80f;
			} else {
				bOKScoresButtonAnim = true;
				rectScoresButton.x = (Screen.width + rectScoresButton.width);
			}
				
			// Help shrinks by the same steps it grew, around a fixed centre. Once its height is 80
			// px or less it is set to zero size and parked at its collapse point.
			if (rectHelpButton.height > 80f) {
				rectHelpButton.width -= 54f;
				rectHelpButton.height -= 20f;
				rectHelpButton.x += 27f;
				rectHelpButton.y += 10f;
			} else {
				rectHelpButton.width = 0;
				rectHelpButton.height = 0;
					
				rectHelpButton.x = Screen.width * 0.36f + 136f;
				rectHelpButton.y = Screen.height * 0.36f + 50f;
				bOKHelpButtonAnim = true;
			}
				
			// The backward animation counts as finished only when all five buttons are off screen.
			// The flags are cleared together so the next backward run starts fresh.
			if (bOKAchievementsButtonAnim && bOKHelpButtonAnim && bOKOptionsButtonAnim && bOKPlayButtonAnim && bOKScoresButtonAnim) {
				bOKAchievementsButtonAnim = false;
				bOKHelpButtonAnim = false;
				bOKOptionsButtonAnim = false;
				bOKPlayButtonAnim = false;
				bOKScoresButtonAnim = false;
				
				bAnimMaimMenu_OK = true;
			} else {
				bAnimMaimMenu_OK = false;
			}
				
			fMainMenuAnimTimer = Time.time;
		}
		
		//Identify the menu scene after completing the animation.
		if (bSliderBackButtonOK) {
			EN_Status = en_LoadingSecene;
			bAnimMaimMenu_OK = false;
		}
		
		//########## Main menu scene ##########
		//Note: None of the below code are explained, because it's just a simple logic.
		if (EN_Status == Menu_Status.MAIN_MENU) {
			//Display the BOXES title.
			GUI.Label (rectBOXEStitle, "", "BOXES_TITLE");

			// Consume the "slider gone" signal and slide the Back button in for the new scene.
			// Every scene except PLAY and SCORES repeats this step.
			if (bSliderBackButtonOK) {
				bSliderBackButtonOK = false;
				bMoveForwardSliderBackButton = true;
			}
			
			//Display the Play button.
			if (GUI.Button (rectPlayButton, "Play", "BUTTON_BLUE")) {
				// Each scene change starts the Back slider leaving. The actual switch happens once
				// it is off screen.
				bMoveBackwardSliderBackButton = true;
				bForwardMainMenuAnimation = false;
				en_LoadingSecene = Menu_Status.PLAY;
			}
			
			//Display the Options button.
			if (GUI.Button (rectOptionsButton, "Options", "BUTTON_GREEN")) {
				if (BoxesGame.bEnableSounds) {
					// Record that sound was on when Options was opened. Back then reports the OFF
					// event only if it was switched off after being on, and clears the flags.
					bClosedSoundForApsalar = true;
				}
				
				if (BoxesGame.bEnableMusic) {
					bClosedMusicForApsalar = true;
				}
				
				bMoveBackwardSliderBackButton = true;
				bForwardMainMenuAnimation = false;
				en_LoadingSecene = Menu_Status.OPTIONS;
			}
			
			string sHelpString = "";
			// The Help caption stays hidden until the button is taller than 12.5% of the screen
			// height. On an 800 px tall screen that is 100 px, so no text is drawn on the tiny
			// growing button.
			if (rectHelpButton.height > (Screen.height * 0.125f)) {
				sHelpString = "Help";
			}
			
			//Display the Help button.
			if (GUI.Button (rectHelpButton, sHelpString, "BUTTON_WHITE")) {
				//Event help menu clicked
				apsalar.SetApsalarEvent("Boxes_HelpMenu");
				
				if (!BoxesGame.bAchieved_READ_HELP) {
					// Marks the read-help achievement the first time Help is opened.
					BoxesGame.WritePlayerPreps (BoxesGame.READ_HELP, true);
				}
				
				bForwardMainMenuAnimation = false;
				bMoveBackwardSliderBackButton = true;
				en_LoadingSecene = Menu_Status.HELP;
			}
			
			//Display the High Scores button.
			if (GUI.Button (rectScoresButton, "Scores", "BUTTON_RED")) {
				apsalar.SetApsalarEvent("Boxes_HighScore");
				// Scores opens the OpenFeint dashboard in place and does not change the menu
				// scene.
				openFeint.LaunchDashboardWithLeaderboardID (BoxesGame.sLeaderboardID);
			}
			
			//Display the Achievements button.
			if (GUI.Button (rectAchievementsButton, "Achievements", "BUTTON_YELLOW_MID")) {
				apsalar.SetApsalarEvent("Boxes_Achievements");
				bForwardMainMenuAnimation = false;
				bMoveBackwardSliderBackButton = true;
				en_LoadingSecene = Menu_Status.ACHIEVEMENTS;
			}
			
			// Turning swipe off on the main menu makes the next visit to Achievements run its
			// one-time setup again.
			if (swipeControl.EnableSwipe) {
				//Reset the swipe option
				swipeControl.EnableSwipe = false;
			}
		}
		
		//########## Credits scenes ##########
		//Credits to be used in the later updates.
		
		if (EN_Status == Menu_Status.CREDITS) {
			if (bSliderBackButtonOK) {
				bSliderBackButtonOK = false;
				bMoveForwardSliderBackButton = true;
			}
			
			if (GUI.Button (rectBackButton, "Back", "BUTTON_BLACK")) {
				bForwardMainMenuAnimation = true;
				bMoveBackwardSliderBackButton = true;
				en_LoadingSecene = Menu_Status.MAIN_MENU;
			}
		}
		
		//########## In game scene ##########
		if (EN_Status == Menu_Status.PLAY) {
			if (bSliderBackButtonOK) {
				bSliderBackButtonOK = false;
			}
			
			// Reset the game before handing control to it, so play starts from a fresh state.
			BoxesGame.ResetGame ();
			bForwardMainMenuAnimation = true;
			// Leaving for play runs the EnableMainMenu setter. It hides the menu, enables the game
			// and in-game GUI, and parks the menu buttons off screen for the next return.
			EnableMainMenu = false;
		}
		
		//########## Help scene ##########
		if (EN_Status == Menu_Status.HELP) {
			if (bSliderBackButtonOK) {
				bSliderBackButtonOK = false;
				bMoveForwardSliderBackButton = true;
			}
			
			Rect rectHelpGUITexture = new Rect (0, 0, Screen.width, Screen.height);
			GUI.Label(rectHelpGUITexture, "", "HELP_BACKGROUND");
		
			//Display the back button.
			if (GUI.Button (rectBackButton, "Back", "BUTTON_BLACK")) {
				bForwardMainMenuAnimation = true;
				bMoveBackwardSliderBackButton = true;
				en_LoadingSecene = Menu_Status.MAIN_MENU;
			}
		}
		
		//########## Options scene ##########
		if (EN_Status == Menu_Status.OPTIONS) {
			//Display the main title.
			GUI.Label (rectBOXEStitle, "", "BOXES_TITLE");
			if (bSliderBackButtonOK) {
				bSliderBackButtonOK = false;
				bMoveForwardSliderBackButton = true;
			}
			
			//Display the sound button.
			if (GUI.Button (rectSoundButton, "Sound", "BUTTON_GREEN")) {
				BoxesGame.bEnableSounds = !BoxesGame.bEnableSounds;
				
				if (BoxesGame.bEnableSounds) {
					// The sound and music settings are stored as 1 or 0 under "IsSound" and
					// "IsMusic".
					PlayerPrefs.SetInt ("IsSound", 1);
				} else {
					PlayerPrefs.SetInt ("IsSound", 0);
				}
			}
			
			//Display the music button.
			if (GUI.Button (rectMusicButton, "Music", "BUTTON_RED")) {
				BoxesGame.bEnableMusic = !BoxesGame.bEnableMusic;
				
				if (BoxesGame.bEnableMusic) {
					PlayerPrefs.SetInt ("IsMusic", 1);
					// Start the music only if it is not already playing, so it does not restart
					// from the beginning.
					if (!auMusic.isPlaying) {
						auMusic.Play ();
					}
				} else {
					PlayerPrefs.SetInt ("IsMusic", 0);
					auMusic.Stop ();
				}
			}
			
			
			GUI.Label (rectOptionBoxForSound, "", "OPTION_BOX");
			GUI.Label (rectOptionBoxForMusic, "", "OPTION_BOX");
			
			Rect rectLabelSound = new Rect (Screen.width * 0.52f, Screen.height * 0.205f, 272f, 99f);
			Rect rectLabelMusic = new Rect (Screen.width * 0.52f, Screen.height * 0.445f, 272f, 99f);
			
			string sSoundStatus = "";
			if (BoxesGame.bEnableSounds) {
				sSoundStatus = "ON";
			} else {
				sSoundStatus = "OFF";
			}
			
			GUI.Label (rectLabelSound, sSoundStatus, "SOUND_MUSIC_STATUS_TEXT");
			
			string sMusicStatus = "";
			if (BoxesGame.bEnableMusic) {
				sMusicStatus = "ON";
			} else {
				sMusicStatus = "OFF";
			}
			
			GUI.Label (rectLabelMusic, sMusicStatus, "SOUND_MUSIC_STATUS_TEXT");
			
			//Display the back button.
			if (GUI.Button (rectBackButton, "Back", "BUTTON_BLACK")) {
				// Report the OFF events only when the option is off now and was on when Options
				// was opened.
				if (!BoxesGame.bEnableSounds && bClosedSoundForApsalar) {
					apsalar.SetApsalarEvent("Boxes_Sound_OFF");
				}
				if (!BoxesGame.bEnableMusic && bClosedMusicForApsalar) {
					apsalar.SetApsalarEvent("Boxes_Music_OFF");
				}
				bClosedSoundForApsalar = false; bClosedMusicForApsalar = false;
				
				bMoveBackwardSliderBackButton = true;
				bForwardMainMenuAnimation = true;
				en_LoadingSecene = Menu_Status.MAIN_MENU;
			}
		}
		
		//########## Achievement scene ##########
		if (EN_Status == Menu_Status.ACHIEVEMENTS) {
			if (bSliderBackButtonOK) {
				bSliderBackButtonOK = false;
				bMoveForwardSliderBackButton = true;
			}
			
			//Identify that player open this menu.
			if (!BoxesGame.bAchieved_READ_ACHIEVEMENT) {
				// Marks the read-achievements achievement while this scene is shown, until
				// BoxesGame reports it as achieved.
				BoxesGame.WritePlayerPreps (BoxesGame.READ_ACHIEVEMENT, true);
			}
			
			GUI.Label (rectAchievementLabel, "ACHIEVEMENT", "BUTTON_YELLOW_MID");
			GUI.Label (rectBOXEStitle, "", "BOXES_TITLE");
			
			// This branch runs on the first frame of the Achievements scene. It reloads
			// achievement status and restarts the badge animation clock.
			if (!swipeControl.EnableSwipe) {
				//Enable swipe movement but here we have to set the swipe in the first rectangle becouse after clicking the back button all rectangles are disapeared.
				swipeControl.EnableSwipe = true;
				//Read all achievements status.
				BoxesGame.ReadAchievementStatus ();
				fAnimTimer = Time.time;
			}
			
			//Draw the main achievement bg textures.
			for (int i = 0; i < swipeControl.t2SwipePics.Length; i++) {
				GUI.DrawTexture (swipeControl.rectTextures [i], swipeControl.t2SwipePics [i]);
			}
			
			//Draw all achievement's title and text.
			
			//Width of each achievement column.
			float fWith = swipeControl.rectTextures.Length * Screen.width / 17;
			Rect[] arDividingRect = new Rect[17];
			Rect[] arRect = new Rect[17];
			//Achievements postions.
			float fStartPoint = swipeControl.rectTextures [0].x + fWith;
			
			//Draw all category rectangles.
			for (int i=0; i<17; i++) {
				//Draw the line.
				arDividingRect [i] = new Rect (fStartPoint + i * fWith, Screen.height * 0.2f, 4, 403);
				
				// Each text column ends just left of its divider, running from the divider x minus
				// one column width plus 4, to 10 px short of the divider.
				arRect [i] = new Rect (arDividingRect [i].x - fWith + 4, 0, fWith - 10, Screen.height);
				GUI.Label (arDividingRect [i], "", "ARCHIEVEMENT_DIVIDING_LINE");
			}
			
			//Draw all category texts.
			for (int i=0; i<17; i++) {
				
				
				//Achieved...
				string sStatus = "";
			
				// The loop assumes exactly 17 achievements, indexed 0 to 16, in
				// GetAchievementStatus and GetTexts.
				if (BoxesGame.GetAchievementStatus (i)) {
					sStatus = "achieved";
				} else {
					sStatus = "incomplete";
				}			
				
				//Draw the status of the achivement (Achieved, Incomplete)
				GUI.Label (new Rect (arRect [i].x + 35, Screen.height * 0.25f, Screen.width * 0.2f,Screen.height * 0.1f), sStatus, "ACHIEVED_STATUS_" + sStatus);
				
				//Draw the badge of the achivement.
				//Achieved...
				if (BoxesGame.GetAchievementStatus (i)) {
					// All achieved badges share one animation frame index, and all incomplete
					// badges share another.
					GUI.DrawTexture (new Rect (arRect [i].x + fWith / 2 + 30, Screen.height * 0.22f, Screen.width * 0.125f, Screen.height * 0.1046875f), taAchieved [iCurrentIdAchieved]);
				} else {
					GUI.DrawTexture (new Rect (arRect [i].x + fWith / 2 + 60, Screen.height * 0.21f, Screen.width * 0.0948f, Screen.height * 0.1265f), taIncomplete [iCurrentIdIncomplete]);
				}
				
				//Draw the Title and the body of text for each category.
				ArrayList arTitleBody = BoxesGame.GetTexts (i);
				// GetTexts must return the title at index 0 and the body at index 1, both as
				// strings.
				GUI.Label (new Rect (arRect [i].x + 10, Screen.height * 0.32f, Screen.width * 0.42f, Screen.height*0.16f), (string)arTitleBody [0], "ACHIEVED_TITLE_" + sStatus);
				GUI.Label (new Rect (arRect [i].x + 5, Screen.height * 0.55f, Screen.width * 0.42f, Screen.height*0.3f), (string)arTitleBody [1], "ACHIEVED_BODY_" + sStatus);
			}
			
			//Animate the selected achievement images by incuding their index.
			if (fAnimTimer + fAnimTimeValue < Time.time) {
				// Wrap each frame index back to 0 after its array's last element. The two arrays
				// may have different lengths.
				if (iCurrentIdAchieved >= taAchieved.Length - 1) {
					iCurrentIdAchieved = 0;
				} else {
					iCurrentIdAchieved++;
				}
				
				if (iCurrentIdIncomplete >= taIncomplete.Length - 1) {
					iCurrentIdIncomplete = 0;
				} else {
					iCurrentIdIncomplete++;
				}
				
				fAnimTimer = Time.time;
			}
		}
		
		//########## Scores scene ##########
		if (EN_Status == Menu_Status.SCORES) {
			if (GUI.Button (rectBackButton, "Back", "BUTTON_BLACK")) {				
				bAnimMaimMenu_OK = false;
				bMoveBackwardSliderBackButton = true;
				en_LoadingSecene = Menu_Status.MAIN_MENU;
			}
		}
	}
	
	/// <summary>
	/// On update.
	/// </summary>
	void OnUpdate () {}
}
