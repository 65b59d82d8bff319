using UnityEngine;

public class InGame : MonoBehaviour
{
	//Define GUITextures
	public GUITexture guiTextureInGame;
	
	//Define Border for gameplay area
	public GUITexture guiTextureGameBorder;
	
	//Define Texture for power bar
	public Texture TexturePowerBar;
	
	//added custom skin variable
	public GUISkin skin;

	//added custom skin variable for small sreens
	public GUISkin skinSmallScreens;
	
	//Link The Main Camera
	public Camera cam;
	
	//Reference to the script with => bool bIsInGame
	public MainMenu mainMenu;
	
	//Link to GameObject with script 'GameBoxesManager'
	public GameBoxesManager gameBoxesManager;
	
	//Create boolean to determine whether player has crash or not
	private bool bHasCrash;
	
	//Rect for the "Score" label
	private Rect rectScore;
	
	//Rect for the "Pause" button
	private Rect rectPause;
	
	//Rect fot the "Crash!" label
	private Rect rectCrash;

    //This causes the texturelayer to show over the playground (set from the "GameTitle" class below)
    private bool bEnableInGameGUI = false;
	
	//Variable to delay the "Time" from the star due to the Reverse Count
	private float fDelayTime;
	
	//Game Object "WhiteBox"
	public GameObject goWhiteBox;
	
	//Links to GameTitle script from GameTitle GameObject
	public GameObject goGameTitle;
	
	//Reference to the Script 'GameManager'
	public GameManager gameManager;
	
	//Attach AudioSource of Music to a variable
	public AudioSource auMusic;
	
	//Rect for slow motion button
	public Rect rectSlowButton;
	
	//Keep working the slow button while it's pressed down
	private bool bRunRepeatSlowButton;
	
	//Flag help you know if player click on the slow button or not
	private bool bPressedSlowButton;
	
	//Timer to delay time between "3, 2, 1, GO!"
	//after that create this timer add value
	private float fStartGameCountTimer;
	
	//Value for the timer "fStartGameCountTimer" delay 1 sec
	private float fStartGameCountTimeValue = 1f;
	
	//Count from 3 to 0 at start the game
	private int iStartGameCount = 3;
	
	//Store the width for "Get ready" text
	private float fGetReadyTextWidth = 1f;
	
	//Store the height for "Get ready" text
	private float fGetReadyTextHeight = 1f;
	
	//Reverse count timer
	private float fGetReadyTextTimer;
	private float fGetReadyTextTimeValue = 0.001f;
	
	//Start wait the reverse counter to finish
	//after the "Get ready" text
	private bool bWaitReverseCounter;
	
	//Reverse count timer
	private float fWaitReverseCountTimer;
	private float fWaitReverseCountTimeValue = 0.001f;
	
	//If the reverse count is working
	private bool bStartWaitReverseCount;
	
	//Rect for the reverse count text
	Rect rectReverseCount = new Rect() ;
	
	//Start growup reverse count number
	//after that start decrease number
	private bool bGrowUp = true;
	
	//Save value for current width number	
	private float fMaxWidth;
	
	//Save value for current height number
	private float fMaxHeight;
	
	//Invincibility count timer
	private float fInvincibilityCountTimer;
	private float fInvincibilityCountTimeValue = 1f;
	
	//Time Value if player click at pause button for invincibility power
	private float fLastPauseTimeForInvincible;
	
	//Check if the invincibility power is activated
	private bool bStartedInvincibility;
	
	//How many time start the invincibility
	private int iInvincibilityCount = 3;
	
	//Animat Pause button, Quit button and resume button
	private float fPauseAnimationTimer;
	private float fPauseAnimationTimeValue = 0.0005f;
	private bool bForwardPauseAnimation;
	
	//Creat rect for each button like
	//resume, quit and animated pause rect 
	Rect rectOptionsButton = new Rect(0, 0, 0, 0);
	Rect rectResumeButton = new Rect(0, 0, 0, 0);
	Rect rectQuitButton = new Rect(0, 0, 0, 0);
	
	//Flag if player click at resume button
	private bool bResumeButtonClicked;
	
	//Flag if player click at option button
	private bool bOptionsButtonClicked;
	
	//Flag if player click at quit button
	private bool bQuitButtonClicked;
	
	//Animated resume buttond and all aother buttons
	private bool bMoveResumeButton;
	private bool bMoveOptionsButton;
	private bool bMoveQuitButton;
	
	//Game Over animation
	private bool bStartGameOverText;
	
	//Rect for game over box
	Rect rectGameOverBox = new Rect(Screen.width * 0.35f, Screen.height * 0.1f, Screen.width * 0.11458f, Screen.height * 0.2f);
	
	//Rect for Game over text
	Rect rectGameOverText = new Rect(Screen.width * 0.4f, Screen.height * 0.1f, Screen.width * 0.5208f, Screen.height * 0.2f);
	
	//Set the value how fast game over screen will go down
	private float fStartGameOverSlideTimer;
	private float fStartGameOverSlideTimeValue = 0.01f;
	
	//Show Game Over box use that flag
	private bool bOKGameOverText;
	
	//Flag if game over description text is moved
	//and time for player game play move under the text
	private bool bOKGameOverSurvivalTime;
	
	//Creat rect for replay, share, quit button for game over screen
	Rect rectRetryButtonGameOVer = new Rect(Screen.width * 0.05f, Screen.height * 0.8f, Screen.width * 0.2833f, Screen.height * 0.15468f);
	Rect rectChallengeButtonGameOVer = new Rect(Screen.width * 0.5f - 130, Screen.height * 0.8f, Screen.width * 0.2833f, Screen.height * 0.15468f);
	Rect rectQuitButtonGameOVer = new Rect(Screen.width * 0.7f, Screen.height * 0.8f, Screen.width * 0.2833f, Screen.height * 0.15468f);
	
	//Move game over buttons
	private bool bMoveRetryButtonGameOver;
	private bool bMoveChallangeButtonGameOver;
	private bool bMoveQuitButtonGameOver;
	
	//Activate game over buttons
	private bool bMoveForwardGameOverButtons;
	private bool bStartGameOverButtonsAnimations;
	
	//Flag if player click at game over quit
	private bool bPressedQuitGameOverButton;
	
	//Flag if player click at game over share it
	private bool bPressedChallangeGameOverButton;
	
	//Flag if player click at game over retry button
	private bool bPressedRetryGameOverButton;
	
	//Store survival time
	private int iMinutes;
	private int iSeconds, iHundredths;
	
	//Apsalar integration
	public ApsalarPlugin apsalar;
	
	void Start()
	{
		//Scale basemap texture
		Rect rectInPixels = new Rect( -Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height );
		guiTextureInGame.pixelInset = rectInPixels;
		guiTextureGameBorder.pixelInset = rectInPixels;
		
		//Creat all rect for slow button, score
		rectSlowButton = new Rect(Screen.width * 0.01f, Screen.height * 0.93f, Screen.width * 0.1f, Screen.height * 0.15f);
		BoxesGame.rectSlowButtonArea = rectSlowButton;
		rectScore = new Rect(Screen.width * 0.01f, Screen.height * 0.01f, Screen.width * 0.533f, Screen.height * 0.05f);
		
		// Forces the setter once so the textures and shield start hidden even though the field
		// already holds false.
		if (!bEnableInGameGUI) {
			EnableInGameGUI = false;
		}
	}
	
	//Get/set the value for "EnableInGameGUI"
	//When toggled (called from "GameTitle")
	//Function when start button or replay manager on
	public bool EnableInGameGUI
	{
		get
		{
			return bEnableInGameGUI;
		}
		set
		{
			//Hide and show gui texture when game over screen
			//ture show game screen button, textures etc.
			//false hide all when game over real
			guiTextureInGame.gameObject.active = value;
			
			//Show or hide border around the play ground
			guiTextureGameBorder.gameObject.active = value;
			
			//Get set current value
			bEnableInGameGUI = value;
			
			//Don't draw shield
			goWhiteBox.GetComponent<WhiteBoxAnimation>().goShield.active = false;
		}
	}
	
		
	//OnInGame GUI function
	void OnGUI()
	{
		//Check if this GameObject script is active
		//used for hidding all in game items when not in game
		if(!bEnableInGameGUI){
			return;
		}
		
		//Resize and replace all layouts for small screens
		if (Screen.width < 900) {
			GUI.skin = skinSmallScreens;
		}
		else{
			GUI.skin = skin;
		}
		
		/* Check if it's game start
		 * Reverse count start game
		 */
		if(BoxesGame.bReverseCounter){
			
			//Hide all game play border
			//it's until reverse count not finished
			guiTextureGameBorder.gameObject.active = false;
			
			string sNumber = string.Empty;
			
			//Creat black fade behind label
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "GUI_BLACK_BORDER");
			
			// "Get ready" grows by 40 x 8 pixels per step until its width reaches 300, then the
			// 3-2-1 count begins.
			if(fGetReadyTextWidth < 300){
				if(fGetReadyTextTimer + fGetReadyTextTimeValue < Time.time){
					fGetReadyTextWidth += 40f;
					fGetReadyTextHeight += 8f;
					fGetReadyTextTimer = Time.time;
				}				
			}
			else{
				//After "get-ready" label, start fade-in of "3, 2, 1, GO!"
				if(!bWaitReverseCounter){
					bWaitReverseCounter = true;
					fStartGameCountTimer = Time.time;
				}
			}
			
			//Show the "Get Ready" text
			Rect rectGetReady = new Rect(Screen.width / 2 - fGetReadyTextWidth / 2, Screen.height / 3 - fGetReadyTextHeight / 2, fGetReadyTextWidth, fGetReadyTextHeight);
			
			GUI.Label(rectGetReady, string.Empty, "GET_READY_TEXT");
			// The count rect is placed once, from the "Get ready" rect at the moment it finished
			// growing.
			if(!bStartWaitReverseCount && bWaitReverseCounter){
				rectReverseCount.x = rectGetReady.x + fGetReadyTextWidth / 3;
				rectReverseCount.y = rectGetReady.y + fGetReadyTextHeight * 2;
				rectReverseCount.width = rectGetReady.width * 0.233f;
				rectReverseCount.height = rectGetReady.height * 1.5f;
				bStartWaitReverseCount = true;
			}
			
			if(bWaitReverseCounter && iStartGameCount > 0){				
				// During the first second of each number, its resting size is saved as the limit
				// for the pulse below.
				if(fStartGameCountTimer + fStartGameCountTimeValue < Time.time){
					//Animate 3->2->1
					if(fWaitReverseCountTimer + fWaitReverseCountTimeValue < Time.time){
						// Each number swells to 5% wider than its resting size, shrinks back, and
						// then the next number starts.
						if(bGrowUp){
							if(rectReverseCount.width <= fMaxWidth * 1.05f){
								rectReverseCount.x -= 0.56f;
								rectReverseCount.y -= 5;
								rectReverseCount.width += 1.52f;
								rectReverseCount.height += 10;
								fWaitReverseCountTimer = Time.time;
							}
							else{
								bGrowUp = false;
							}
						}
						else{
							if(rectReverseCount.width >= fMaxWidth){
								rectReverseCount.x += 0.56f;
								rectReverseCount.y += 5;
								rectReverseCount.width -= 1.52f;
								rectReverseCount.height -= 10;
								fWaitReverseCountTimer = Time.time;
							}
							else{
								fStartGameCountTimer = Time.time;
								iStartGameCount -= 1;
								bGrowUp = true;
							}							
						}
					}
						
				}
				else{					
					fMaxWidth = rectReverseCount.width;
					fMaxHeight = rectReverseCount.height;
				}
				
				//Set style for label 3, 2, 1
				sNumber = "REVERSE_COUNT_" + iStartGameCount;
				GUI.Label(rectReverseCount, string.Empty, sNumber);			
			}
			else if(iStartGameCount <= 0){ //When animation is complete
				
				//Show game border
				guiTextureGameBorder.gameObject.active = true;
				//Set atar position of Box into center of black listHolder box
				goWhiteBox.transform.position = new Vector3(0, 0, 0);
				
				//Close reverse count
				BoxesGame.bReverseCounter = false;
				bWaitReverseCounter = false;
				bStartWaitReverseCount = false;
				// Resets the counter and flags so the next round replays the full count.
				iStartGameCount = 3;
				fGetReadyTextWidth = 1f; fGetReadyTextHeight = 1f;
				
				//Reset "Time" count
				iMinutes = 0; iSeconds = 0; iHundredths = 0;
				// The game clock starts here, after the count, so the count is not added to
				// survival time.
				fDelayTime = Time.time;
			}
			// During the count nothing else is drawn and touches do not reach the slow button.
			return;
		}//Check the game is over
		else if(BoxesGame.bGameOver) {
			// The game-over screen waits while WhiteBox.bCryGameOver is set; until then nothing of
			// the game-over layout is drawn.
			if(!WhiteBox.bCryGameOver) {
				// First game-over frame: send analytics once, then place the box and text one
				// box-height above the screen so they slide down.
				if (!bStartGameOverText) {
					
					//Send destroyed boxes count and survival time with Apsalar library
					apsalar.SetApsalarEvent("Destroyed_Boxes", "DestroyedBoxes", (double)BoxesGame.iDestroyedTotalBoxes);
					// The float is turned to a string and parsed back to a double; this parse
					// depends on the current culture's number format.
					apsalar.SetApsalarEvent("Survival_Time", "Time", double.Parse(System.Convert.ToString(BoxesGame.fTimerInGame)));
					
					rectGameOverBox = new Rect(Screen.width * 0.3f, -(Screen.height * 0.2f), Screen.width * 0.1146f, Screen.height * 0.2f);
					rectGameOverText = new Rect(Screen.width * 0.35f, -(Screen.height * 0.2f), Screen.width * 0.5208f, Screen.height * 0.2f);
					
					bOKGameOverText = false;
					bOKGameOverSurvivalTime = false;
					fStartGameOverSlideTimer = Time.time;
					fStartGameOverSlideTimeValue = 0.01f;
					
					bStartGameOverText = true;
					
					//Hide in game borders
					guiTextureGameBorder.gameObject.active = false;
					
				}
				else if(!bOKGameOverText){
					if(fStartGameOverSlideTimer + fStartGameOverSlideTimeValue < Time.time){
						// Each step moves down 0.0781 of the screen height until the box passes
						// 0.1, then it snaps to exactly 0.1.
						if(rectGameOverBox.y <= 0.1 * Screen.height){
							//Use value from Screen varialbe proportional from balck box
							rectGameOverBox.y += Screen.height * 0.0781f;
							rectGameOverText.y += Screen.height * 0.0781f;
							fStartGameOverSlideTimer = Time.time;
						}
						else{
							//Last frame for move of Gameover black screen
							rectGameOverBox.y = 0.1f * Screen.height;
							rectGameOverText.y = 0.1f * Screen.height;
							
							//Allow to show description box
							bOKGameOverText = true;
							
							bMoveForwardGameOverButtons = true;
							
							fStartGameOverSlideTimeValue = 0.01f;
						}
					}
				}
				
				//Creat black fade behind label
				GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "GUI_BLACK_BORDER");
					
				//Show game over box and text
				GUI.Label(rectGameOverBox, string.Empty, "GAMEOVER_BOX");
				GUI.Label(rectGameOverText, " Game over", "GAMEOVER_TEXT");
				
				//When start description show
				if(bOKGameOverText){
				
					//Show SurvivalTime text
					string sSurvivalTimeText = "Survival Time";
					
					//Show description time of game
					string sSurvivalTimeMinuteAndSec = iMinutes.ToString() + ":" + iSeconds.ToString() + "." + iHundredths.ToString() + " sec";
					
					//Add more space for text by adjust rect width
					Rect rectSurvivalTimeText = new Rect(Screen.width * 0.08f, Screen.height * 0.45f, Screen.width * 0.6f, Screen.height * 0.1f);
					Rect rectSurvivalTimeMinuteAndSec = new Rect(Screen.width * 0.5f, Screen.height * 0.45f, Screen.width * 0.4f, Screen.height * 0.1f);
					
					GUI.Label(rectSurvivalTimeText, sSurvivalTimeText, "SURVIVAL_TIME_TEXT");
					GUI.Label(rectSurvivalTimeMinuteAndSec, sSurvivalTimeMinuteAndSec, "SURVIVAL_TIME");
					
					//Show box destroyed text
					string sBoxDestroyedText = "Box destroyed";
					
					//Show description box destroyed count
					string sBoxDestroyed = BoxesGame.iDestroyedTotalBoxes.ToString();
					
					//Add more space for text
					Rect rectBoxDestroyedtext = new Rect(Screen.width * 0.08f, Screen.height * 0.35f, Screen.width * 0.5f, Screen.height * 0.1f);
					Rect rectBoxDestroyed = new Rect(Screen.width * 0.5f, Screen.height * 0.35f, Screen.width * 0.4f, Screen.height * 0.1f);
					
					GUI.Label(rectBoxDestroyedtext, sBoxDestroyedText, "BOX_DESTROYED_TEXT");
					GUI.Label(rectBoxDestroyed, sBoxDestroyed, "BOX_DESTROYED_COUNT");
					
					//Show divide line after all result text descriptions
					Rect rectDivideLine = new Rect(0, Screen.height * 0.6f, Screen.width,Screen.height * 0.005f);
					GUI.Label(rectDivideLine, string.Empty, "DIVIDE_LINE_GAMEOVER");
						
					//Show final score text
					string sFinalScoreText = "Final score";
						
					//Show description final score
					string sFinalScore = BoxesGame.iTotalScores.ToString();
						
					//Add more space for text
					Rect rectFinalScoreText = new Rect(Screen.width * 0.08f, Screen.height * 0.65f, Screen.width * 0.4f, Screen.height * 0.1f);
					Rect rectFinalScore = new Rect(Screen.width * 0.5f, Screen.height * 0.65f, Screen.width * 0.4f, Screen.height * 0.1f);
					//Right align Label
					Rect rectPt = new Rect(Screen.width * 0.9f, Screen.height * 0.65f, Screen.width * 0.1f, Screen.height * 0.1f);
					
					GUI.Label(rectFinalScoreText, sFinalScoreText, "FINAL_SCORE_TEXT");
					GUI.Label(rectFinalScore, sFinalScore, "FINAL_SCORE");
					GUI.Label(rectPt, " pt", "FINAL_SCORE_TEXT");
					
					//Animated all buttons
					//small buttons with retry and quit
					
					if(!bStartGameOverButtonsAnimations){		
						bStartGameOverButtonsAnimations = true;
						
						//Rect for click buttons for under box area 
						rectRetryButtonGameOVer = new Rect(-250, Screen.height * 0.8f, Screen.width * 0.26f, Screen.height * 0.1546f);
						rectChallengeButtonGameOVer = new Rect(-250, Screen.height * 0.8f, Screen.width * 0.26f, Screen.height * 0.1546f);
						rectQuitButtonGameOVer = new Rect(-250, Screen.height * 0.8f, Screen.width * 0.26f, Screen.height * 0.1546f);
						
						bMoveQuitButtonGameOver = true;
						bMoveChallangeButtonGameOver = false;
						bMoveRetryButtonGameOver = false;
						
						fStartGameOverSlideTimer = Time.time;
						
						bMoveForwardGameOverButtons = true;
					}
					float fGameOverButtonStep = Screen.width * 0.03645f;
					float fQuitButtonGameOverX = Screen.width * 0.58334f;
					float fChallengeButtonGameOverX = Screen.width * 0.3698f;
					float fRetryButtonGameOverX = Screen.width * 0.15625f;
					
					//Move buttons out of the screen when a button was pressed
					if(!bMoveForwardGameOverButtons){
						fQuitButtonGameOverX = Screen.width;
						fChallengeButtonGameOverX = Screen.width;
						fRetryButtonGameOverX = Screen.width;
					}
					
					if(bMoveQuitButtonGameOver || bMoveChallangeButtonGameOver || bMoveRetryButtonGameOver){
						if(fStartGameOverSlideTimer + fStartGameOverSlideTimeValue < Time.time){
							//Move each button into place
							if(bMoveQuitButtonGameOver){
								if(rectQuitButtonGameOVer.x < fQuitButtonGameOverX){
									rectQuitButtonGameOVer.x += fGameOverButtonStep * 3.5f;
								}
								else{
									rectQuitButtonGameOVer.x = fQuitButtonGameOverX;
									bMoveQuitButtonGameOver = false;
									bMoveChallangeButtonGameOver = true;
									bMoveRetryButtonGameOver = false;
								}						
							}
							if(bMoveChallangeButtonGameOver){
								if(rectChallengeButtonGameOVer.x < fChallengeButtonGameOverX){
									rectChallengeButtonGameOVer.x += fGameOverButtonStep * 3.5f;
								}
								else{
									rectChallengeButtonGameOVer.x = fChallengeButtonGameOverX;
									bMoveQuitButtonGameOver = false;
									bMoveChallangeButtonGameOver = false;
									bMoveRetryButtonGameOver = true;
								}
							}
							if(bMoveRetryButtonGameOver){
								if(rectRetryButtonGameOVer.x < fRetryButtonGameOverX){
									rectRetryButtonGameOVer.x += fGameOverButtonStep * 3.5f;
								}
								else{
									rectRetryButtonGameOVer.x = fRetryButtonGameOverX;
									bMoveQuitButtonGameOver = false;
									bMoveChallangeButtonGameOver = false;
									bMoveRetryButtonGameOver = false;
								}
							}
							fStartGameOverSlideTimer = Time.time;
						}
					}
					else{
						// The pressed action runs only after the slide-out chain has fully
						// stopped.
						if(!bMoveForwardGameOverButtons){
							if(bPressedQuitGameOverButton){
								bStartGameOverText = false;
								bStartGameOverButtonsAnimations = false;
								//Hide all game Play area
								//Hide all in game GUI
								bPressedQuitGameOverButton = false;					
								gameBoxesManager.DeleteAllGameBox();
								GameObject shield = goWhiteBox.GetComponent<WhiteBoxAnimation>().goShield;
								shield.active = false;
								BoxesGame.ResetGame();
								EnableInGameGUI = false;
								gameManager.EnableGameManager = false;
								GameTitle gameTitle = goGameTitle.GetComponent<GameTitle>();
								gameTitle.EnableTitleScreen = true;							
							}
							if(bPressedRetryGameOverButton){
								bStartGameOverText = false;
								bStartGameOverButtonsAnimations = false;
								bPressedRetryGameOverButton = false;	
								// Retry only resets the game state; the in-game GUI stays enabled
								// for the next round.
								BoxesGame.ResetGame();
							}				
						}
					}				

					//Build Button Retry game
					if(GUI.Button(rectRetryButtonGameOVer, "Retry", "BUTTON_GREEN")){
						bPressedRetryGameOverButton = true;
						bMoveForwardGameOverButtons = false;
						bMoveQuitButtonGameOver = true;
					}
					//Build Button Quit game
					if(GUI.Button(rectQuitButtonGameOVer, "Quit", "BUTTON_RED")){
						bPressedQuitGameOverButton = true;
						bMoveForwardGameOverButtons = false;
						
						bMoveQuitButtonGameOver = true;
					}
				}
				
				//Nothing else is drawn on the game over page
				return;
			}
		}
		else{	
			//Now show timer
			string sMinutes = string.Empty;
			string sSeconds = string.Empty;
			string sHundredths = string.Empty;
						
			//Show time if player not crashed yet && continue the game
			//hide time when player crashed and game over
			if(!BoxesGame.bGamePause && !BoxesGame.bGameOver && !BoxesGame.bReverseCounter){
				//Save time		
				BoxesGame.fTimerInGame =  Time.time;
				BoxesGame.fTimerInGame = BoxesGame.fTimerInGame - fDelayTime;
				// Time is split into minutes, seconds and hundredths, e.g. 125.37 s gives 2, 5, 37.
				iMinutes = (int)BoxesGame.fTimerInGame / 60; 
		    	iSeconds = (int)BoxesGame.fTimerInGame % 60; 
		      	iHundredths = (int)(BoxesGame.fTimerInGame * 100 % 100);
			}
			
			sMinutes = iMinutes.ToString();
			sSeconds = iSeconds.ToString();
			sHundredths = iHundredths.ToString();
			
			if(iMinutes < 10){
				sMinutes = "0" + iMinutes.ToString();
			}
			if(iSeconds < 10){
				sSeconds = "0" + iSeconds.ToString();
			}
			if(iHundredths < 10){
				sHundredths = "0" + iHundredths.ToString();
			}
			
			//Show time with timer
			//Show minutes
			Rect rectTimerMinutes = new Rect(Screen.width * 0.4f, Screen.height * 0.01f, Screen.width * 0.0625f, Screen.height * 0.15625f);	
			GUI.Label(rectTimerMinutes, sMinutes + ":", "GUI_TIMER");
			
			//Show seconds
			Rect rectTimerSeconds = rectTimerMinutes;
			rectTimerSeconds.x += Screen.width * 0.05f;			
			GUI.Label(rectTimerSeconds, sSeconds, "GUI_TIMER");
			
			//Show dot
			Rect rectTimerDot = rectTimerSeconds;
			rectTimerDot.x += Screen.width * 0.0293f;
			GUI.Label(rectTimerDot, ".", "GUI_TIMER");
						
			//Show hundredths
			Rect rectTimerHundredths = rectTimerDot;
			rectTimerHundredths.x += Screen.width * 0.025f;
			GUI.Label(rectTimerHundredths, sHundredths, "GUI_TIMER");
		}
		
		
		//Draw the slo-motion energy bar texture at x,y of BoxesGame.fSlowMotionValue
		float fSlowMotionValue = Screen.height * Mathf.Clamp01(BoxesGame.fSlowMotionValue) * 0.85f;
		GUI.DrawTexture (new Rect (0, Screen.height * 0.91f - fSlowMotionValue, 32, fSlowMotionValue), TexturePowerBar);
		
		//Show score label
		//Show pause label
		rectPause = new Rect(Screen.width * 0.92f, Screen.height * 0.02f, Screen.width * 0.05f, Screen.height * 0.0406f);
		
		Rect rectPauseArea = new Rect(Screen.width * 0.88f, 0f, Screen.width * 0.12f, Screen.height * 0.15625f);
		
		//Creat one label for score and value
		GUI.Label(rectScore, "Score " + BoxesGame.iTotalScores.ToString(), "GUI_SCORE");
		
		if(!BoxesGame.bGamePause && !BoxesGame.bGameOver){
			//Show gui pause button
			if(GUI.Button(rectPause, string.Empty, "GUI_PAUSE")){
				BoxesGame.bGamePause = true;
				bForwardPauseAnimation = true;
				bMoveResumeButton = true;	
			}
			
			//Click at the whole area nearby pause button
			if(GUI.Button(rectPauseArea, string.Empty, "GUI_PAUSE_BIG_AREA")){
				BoxesGame.bGamePause = true;
				bForwardPauseAnimation = true;
				bMoveResumeButton = true;
			}
		}
		else{
			GUI.Label(rectPause, string.Empty, "GUI_PAUSE");
			
			//Creat black fade behind the pause menu
			if(!bResumeButtonClicked){
				GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, "GUI_BLACK_BORDER");
			}
			
			if(bForwardPauseAnimation){
				//Grow resume, options and quit buttons one after another
				if(fPauseAnimationTimer + fPauseAnimationTimeValue < Time.time){
					// The grow runs in the opposite order: resume, then options, then quit, each
					// handing off to the next when it reaches full size.
					if(bMoveResumeButton){
						if(rectResumeButton.width < Screen.width * 0.2833f){
							rectResumeButton.width += Screen.width * 0.1354f;
							rectResumeButton.height += Screen.height * 0.075f;
							rectResumeButton.x = Screen.width / 2 - rectResumeButton.width / 2f;
							rectResumeButton.y = Screen.height / 3 - rectResumeButton.height / 2f;
						}
						else{
							bMoveResumeButton = false;
							bMoveOptionsButton = true;
							bResumeButtonClicked = false;
							rectResumeButton.width = Screen.width * 0.284f;
							rectResumeButton.height = Screen.height * 0.15625f;
							rectResumeButton.x = Screen.width / 2 - rectResumeButton.width / 2f;
							rectResumeButton.y = Screen.height / 3 - rectResumeButton.height / 2f;
						}
					}
					if(bMoveOptionsButton){
						if(rectOptionsButton.width < Screen.width * 0.284f){
							rectOptionsButton.width += Screen.width * 0.1354f;
							rectOptionsButton.height += Screen.height * 0.075f;
							rectOptionsButton.x = Screen.width / 2 - rectOptionsButton.width / 2f;
							rectOptionsButton.y = Screen.height / 2.1f - rectOptionsButton.height / 2f;
						}
						else{
							bMoveOptionsButton = false;
							bMoveQuitButton = true;
							bOptionsButtonClicked = false;
							rectOptionsButton.width = Screen.width * 0.284f;
							rectOptionsButton.height = Screen.height * 0.15625f;
							rectOptionsButton.x = Screen.width / 2 - rectOptionsButton.width / 2f;
							rectOptionsButton.y = Screen.height / 2f - rectOptionsButton.height / 2f + 4f;
						}
					}
					if(bMoveQuitButton){
						if(rectQuitButton.width < Screen.width * 0.284f){
							rectQuitButton.width += Screen.width * 0.1354f;
							rectQuitButton.height += Screen.height * 0.075f;
							rectQuitButton.x = Screen.width / 2 - rectQuitButton.width / 2f;
							rectQuitButton.y = Screen.height / 1.47f - rectQuitButton.height / 2f;
						}
						else{
							bMoveQuitButton = false;
							rectQuitButton.width = Screen.width * 0.284f;
							rectQuitButton.height = Screen.height * 0.15625f;
							rectQuitButton.x = Screen.width / 2 - rectQuitButton.width / 2f;
							rectQuitButton.y = Screen.height / 1.46f - rectQuitButton.height / 2f;
						}
					}
					fPauseAnimationTimer = Time.time;
				}
			}
			else{
				//Shrink quit, options and resume buttons one after another
				if(fPauseAnimationTimer + fPauseAnimationTimeValue < Time.time){
					// The shrink runs as a chain: quit first, whose end starts options, whose end
					// starts resume. So each click sets bMoveQuitButton to begin the chain.
					if(bMoveResumeButton){
						if(rectResumeButton.width > 0){
							rectResumeButton.width -= Screen.width * 0.1354f;
							rectResumeButton.height -= Screen.height * 0.075f;
							rectResumeButton.x = Screen.width / 2 - rectResumeButton.width / 2f;
							rectResumeButton.y = Screen.height / 3 - rectResumeButton.height / 2f;
						}
						else{
							bMoveResumeButton = false;
							rectResumeButton.width = 0;
							rectResumeButton.height = 0;
						}
					}
					if(bMoveOptionsButton){
						if(rectOptionsButton.width > 0){
							rectOptionsButton.width -= Screen.width * 0.1354f;
							rectOptionsButton.height -= Screen.height * 0.075f;
							rectOptionsButton.x = Screen.width / 2 - rectOptionsButton.width / 2f;
							rectOptionsButton.y = Screen.height / 2f - rectOptionsButton.height / 2f;
						}
						else{
							bMoveOptionsButton = false;
							bMoveResumeButton = true;
							rectOptionsButton.width = 0;
							rectOptionsButton.height = 0;
						}
					}
					if(bMoveQuitButton){
						if(rectQuitButton.width > 0){
							rectQuitButton.width -= Screen.width * 0.1354f;
							rectQuitButton.height -= Screen.height * 0.075f;
							rectQuitButton.x = Screen.width / 2 - rectQuitButton.width / 2f;
							rectQuitButton.y = Screen.height / 1.47f - rectQuitButton.height / 2f;
						}
						else{
							bMoveQuitButton = false;
							bMoveOptionsButton = true;
							rectQuitButton.width = 0;
							rectQuitButton.height = 0;
						}
					}
					fPauseAnimationTimer = Time.time;
				}
				
				//All pause buttons are hidden, run the chosen action
				if(rectQuitButton.width == 0 && rectResumeButton.width == 0 && rectOptionsButton.width == 0){
					
					//Continue the game
					if(bResumeButtonClicked && Input.touchCount > 0){
						
						//Show timer from last pause clicked
						BoxesGame.bGamePause = false;
						bResumeButtonClicked = false;
						
						// Shifts the start reference so the timer resumes from the value saved at
						// pause instead of counting the paused time.
						fDelayTime = Time.time - BoxesGame.fTimerInGame;
					}
					
					//Show option menu
					if(bOptionsButtonClicked){			
						//Setting Sound On/Off
						//Setting Music On/Off
						
						//Back button to InGame screen
						Rect rectOptionBack = new Rect(0.76f * Screen.width, Screen.height * 0.8f, Screen.width * 0.284f, Screen.height  *0.15468f );
						
						Rect rectOptionSoundButton = new Rect(Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.284f, Screen.height * 0.15468f);
						
						Rect rectOptionMusicButton = new Rect(Screen.width * 0.1f, Screen.height * 0.44f, Screen.width * 0.284f, Screen.height * 0.15468f);
						
						Rect rectOptionSoundHighlight = new Rect(Screen.width * 0.42f, Screen.height * 0.21f, Screen.width * 0.48854f, Screen.height * 0.1281f);
						Rect rectOptionMusicHighlight = new Rect(Screen.width * 0.42f, Screen.height * 0.45f, Screen.width * 0.48854f, Screen.height * 0.1281f);
						
						//Creat black box for pause menu
						Rect rectOptionMenuBlackBox = new Rect(Screen.width * 0.05f, Screen.height * 0.8f, Screen.height * 0.2667f, Screen.height * 0.2f);				
						GUI.Label(rectOptionMenuBlackBox, string.Empty, "BOXES_TITLE");
						
						//Add rect for sound, music button
						if(GUI.Button(rectOptionSoundButton, "Sound", "BUTTON_GREEN")){
							BoxesGame.bEnableSounds = !BoxesGame.bEnableSounds;
							if(BoxesGame.bEnableSounds){
								PlayerPrefs.SetInt("IsSound", 1);
							}
							else{
								PlayerPrefs.SetInt("IsSound", 0);
							}
						}
						if(GUI.Button(rectOptionMusicButton, "Music", "BUTTON_RED")){
							BoxesGame.bEnableMusic = !BoxesGame.bEnableMusic;
							if(BoxesGame.bEnableMusic){
								PlayerPrefs.SetInt("IsMusic", 1);
								if(!auMusic.isPlaying)
								{
									auMusic.Play();
								}
							}
							else{
								PlayerPrefs.SetInt("IsMusic", 0);
								auMusic.Stop();
							}
						}
										
						GUI.Label(rectOptionSoundHighlight, string.Empty, "OPTION_BOX");
						GUI.Label(rectOptionMusicHighlight, string.Empty, "OPTION_BOX");
						
						//Creat rect for sound and music state
						Rect rectSoundState = new Rect(Screen.width * 0.52f, Screen.height * 0.205f, Screen.width * 0.284f, Screen.height * 0.15468f);
						Rect rectMusicState = new Rect(Screen.width * 0.52f, Screen.height * 0.445f, Screen.width * 0.284f, Screen.height * 0.15468f);
						
						if(BoxesGame.bEnableSounds){
							GUI.Label(rectSoundState, "ON", "SOUND_MUSIC_STATUS_TEXT");
						}
						else{
							GUI.Label(rectSoundState, "OFF", "SOUND_MUSIC_STATUS_TEXT");
						}
						if(BoxesGame.bEnableMusic){
							GUI.Label(rectMusicState, "ON", "SOUND_MUSIC_STATUS_TEXT");
						}
						else{
							GUI.Label(rectMusicState, "OFF", "SOUND_MUSIC_STATUS_TEXT");
						}
						
						//Click at back button
						if(GUI.Button(rectOptionBack, "Back", "BUTTON_BLACK")){
							//Send clossed value for music and sound buttons
							if(!BoxesGame.bEnableSounds && bClosedSoundForApsalar){
								apsalar.SetApsalarEvent("Boxes_Sound_OFF");
							}
							if(!BoxesGame.bEnableMusic && bClosedMusicForApsalar){
								apsalar.SetApsalarEvent("Boxes_Music_OFF");
							}
							bClosedSoundForApsalar = false; bClosedMusicForApsalar = false;
							bMoveResumeButton = true;
							bOptionsButtonClicked = false;
							bForwardPauseAnimation = true;
						}
					}
					
								
					//Click on quit button
					if(bQuitButtonClicked){
						bQuitButtonClicked = false;				
						//Hide all game Play area
						//Hide all in game GUI				
						gameBoxesManager.DeleteAllGameBox();
						GameObject shield = goWhiteBox.GetComponent<WhiteBoxAnimation>().goShield;
						shield.active = false;
						BoxesGame.ResetGame();
						EnableInGameGUI = false;
						gameManager.EnableGameManager = false;
						GameTitle gameTitle = goGameTitle.GetComponent<GameTitle>();
						gameTitle.EnableTitleScreen = true;
					}
				}
			}
			
			//Create rect for resume and quit button
			//and animate them
			string sResumeButtonText = string.Empty;
			// Button captions appear only once a button is at least 0.15625 of the screen width,
			// so text is not drawn inside a button that is still tiny.
			if(rectResumeButton.width >= Screen.width * 0.15625f){
				sResumeButtonText = "Resume";
			}
			string sQuitButtonText = string.Empty;
			// The Quit caption waits on the options button's width, and the Options caption on the
			// quit button's.
			if(rectOptionsButton.width >= Screen.width * 0.15625f){
				sQuitButtonText = "Quit";
			}
			string sOptionButtonText = string.Empty;
			if(rectQuitButton.width >= Screen.width * 0.15625f){
				sOptionButtonText = "Options";
			}
					
			if(GUI.Button(rectResumeButton, sResumeButtonText, "BUTTON_RED")){
				bMoveQuitButton = true;
				bResumeButtonClicked = true;
				bForwardPauseAnimation = false;
			}
			
			// Remembers which of sound and music were on when options opened, so Back only reports
			// a switch-off that happened during this visit.
			if(GUI.Button(rectOptionsButton, sOptionButtonText, "BUTTON_GREEN")){
				if(BoxesGame.bEnableSounds){
					bClosedSoundForApsalar = true;
				}
				if(BoxesGame.bEnableMusic){
					bClosedMusicForApsalar = true;
				}
				bMoveQuitButton = true;
				bForwardPauseAnimation = false;
				
				//Create Option menu
				bOptionsButtonClicked = true;
			}
			
			if(GUI.Button(rectQuitButton, sQuitButtonText, "BUTTON_BLUE")){
				bMoveQuitButton = true;
				bForwardPauseAnimation = false;
				bQuitButtonClicked = true;
			}
		}
		
		//Show "Slow" button label
		GUI.Label(rectSlowButton, "Slow", "SLOW_BUTTON");
		
		//Enable slow function, stop if button not pressed
		if(!BoxesGame.bGamePause && !BoxesGame.bGameOver){
			if(Input.touches.Length > 0){
				bool bInSlowButton = false;
				for(int i = 0; i < Input.touches.Length; i++){
					Touch touch = Input.touches[i];
					// Touch positions start at the bottom of the screen, but GUI rects start at
					// the top, so y is flipped before testing.
					if(rectSlowButton.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y))){
						bInSlowButton = true;
						BoxesGame.bEnableSlowMotion = true;
					}
				}
				// Slow motion stays on only while some touch is inside the button; lifting or
				// sliding off it turns it off.
				if(!bInSlowButton){
					BoxesGame.bEnableSlowMotion = false;
				}
			}
			else{
			BoxesGame.bEnableSlowMotion = false;
			}
		}
		
		//Invincibility
			
		//Continue invincibility is game continue
		//stop invincibility is game stop
		if(BoxesGame.bGamePause && WhiteBox.bInvincible){
			// Records when the pause began; the pause's length is added to the invincibility timer
			// on resume so the countdown does not expire during the pause.
			if(!bPressedPause) fLastPauseTimeForInvincible = Time.time;
			bPressedPause = true;
		}
		// Runs once on the first unpaused frame after a pause; bPressedPause stops the offset
		// being added again.
		if(!BoxesGame.bGamePause && WhiteBox.bInvincible && bPressedPause){
			bPressedPause = false;
			fInvincibilityCountTimer += Time.time - fLastPauseTimeForInvincible;
		}
		
		//Draw invincibility count and texture
		//Check the game is not pause or gameOver
		//Show texture with timer count down from 3, 2, 1
		if(!BoxesGame.bGamePause){
			if(!BoxesGame.bGameOver){
				if(WhiteBox.bInvincible && !bStartedInvincibility){
					//Save current time and start invincibility count
					fInvincibilityCountTimer = Time.time;
					bStartedInvincibility = true;
				}
				if(WhiteBox.bInvincible && bStartedInvincibility){				
					//Check current timer
					if(fInvincibilityCountTimer + fInvincibilityCountTimeValue < Time.time){
						// With three steps of one second, the countdown shows 3, 2, 1, 0, and
						// invincibility ends about four seconds after it starts.
						if(iInvincibilityCount > 0){
							//Decrease currenti invincibility counter
							fInvincibilityCountTimer = Time.time;
							iInvincibilityCount -= 1;
						}
						else{
							//Make again all normal boxes
							WhiteBox.bInvincible = false;
							WhiteBox.bNormal = true;
						}
					}
				
					//Draw remain time texture for invincibility
					Rect rectInvinciple = new Rect(Screen.width * 0.47f, Screen.height * 0.5f, Screen.width * 0.2f, Screen.height * 0.2f);
					if(iInvincibilityCount == 3){
						Rect rectInvincipleLabel = new Rect(Screen.width * 0.4f, Screen.height * 0.35f, Screen.width * 0.2f, Screen.height * 0.15f);
						GUI.Label(rectInvincipleLabel, string.Empty, "INVINCIBILITY_TEXT");
						GUI.Label(rectInvinciple, t2dInvinciple_3);
					}
					else if(iInvincibilityCount == 2){
						Rect rectInvincipleLabel = new Rect(Screen.width * 0.4f, Screen.height * 0.35f, Screen.width * 0.2f, Screen.height * 0.15f);
						GUI.Label(rectInvincipleLabel, string.Empty, "INVINCIBILITY_TEXT");
						GUI.Label(rectInvinciple, t2dInvinciple_2);
					}
					else if(iInvincibilityCount == 1){
						Rect rectInvincipleLabel = new Rect(Screen.width * 0.4f, Screen.height * 0.35f, Screen.width * 0.2f, Screen.height * 0.15f);
						GUI.Label(rectInvincipleLabel, string.Empty, "INVINCIBILITY_TEXT");
						GUI.Label(rectInvinciple, t2dInvinciple_1);
					}
					else{
						Rect rectInvincipleLabel = new Rect(Screen.width * 0.4f, Screen.height * 0.35f, Screen.width * 0.2f, Screen.height * 0.15f);
						GUI.Label(rectInvincipleLabel, string.Empty, "INVINCIBILITY_TEXT");
						GUI.Label(rectInvinciple, t2dInvinciple_0);
					}				
				}
				//Invincibitly is over
				if(!WhiteBox.bInvincible && bStartedInvincibility){
					//Close invincibility counter
					//Reset inviciibility count for the next game
					bStartedInvincibility = false;
					iInvincibilityCount = 3;
				}
			}
		}
	}	
	
	
	//Textures for the invincibility count down
	public Texture2D t2dInvinciple_3, t2dInvinciple_2, t2dInvinciple_1, t2dInvinciple_0;
	
	//If we closed pause for music and sound for support value
	private bool bClosedMusicForApsalar;
	private bool bClosedSoundForApsalar;
	
	//Save or check game is pause for fix invincibility time
	private bool bPressedPause;
}
