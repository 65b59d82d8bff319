/*
 * Pages horizontally through swipeTextureCount screen-wide rectangles laid side by side, reading
 * input from the first touch on Android and iPhone and from the left mouse button elsewhere. While
 * the pointer is pressed, every rectangle moves with it. On release, the last page whose left edge
 * is at or left of the screen centre becomes current, and the rectangles ease toward positions
 * that put that page at x 0. Setting EnableSwipe rebuilds the layout at page 1, and the Back
 * button turns swiping off and hands control to mainMenu.
 */
using UnityEngine;


public class SwipeControl : MonoBehaviour {
	
	
	public MainMenu mainMenu;
	
	public Texture2D[] t2SwipePics;
	
	private bool bEnableSwipe = false;
	
	public GUISkin swipeSkin;
	public GUISkin swipeSkinSmallScreens;
	
	/// <summary>
	/// 1-based, so 1 is the page at rectTextures[0].
	/// </summary>
	public int iCurrentTextureId = 1;
	
	public bool EnableSwipe {
		get {return bEnableSwipe;}
		set {bEnableSwipe = value;
			InitializeSwipe();}
	}

	private void InitializeSwipe() {
		iCurrentTextureId = 1;
		rectTextures = new Rect[swipeTextureCount];
		rectTempTextures = new Rect[swipeTextureCount];
		for(int count=0 ; count<rectTextures.Length ; count++){
			
			// Page count sits count screen widths to the right; at 800 px wide, three pages start
			// at 0, 800 and 1600, each spanning 20% to 80% of the height.
			Rect rect = new Rect(count*Screen.width, Screen.height*0.2f, Screen.width, Screen.height*0.6f);
			rectTextures[count] = rect;
			rectTempTextures[count] = rect;
		}
	}
	
	
	private void Start() {
		InitializeSwipe();
		rectBackButton = new Rect(Screen.width*0.76f, Screen.height*0.8f, 272, 99);
	}
	
	
	private void OnGUI() {
		
		if(!bEnableSwipe) {
			return;
		}
		
		if(Screen.width<600) {
			GUI.skin = swipeSkinSmallScreens;
		} else {
			GUI.skin = swipeSkin;
		}
		
		// Going through the EnableSwipe setter also rebuilds the layout at page 1.
		if(GUI.Button(mainMenu.rectBackButton, "Back", "BUTTON_BLACK")) {
				EnableSwipe = false;
				mainMenu.en_LoadingSecene = MainMenu.Menu_Status.MAIN_MENU;
				mainMenu.bForwardMainMenuAnimation = true;
				mainMenu.bMoveBackwardSliderBackButton = true;
		}
		
	}
	
	/// <summary>
	/// The drag code reads rectTextures[0] and the last entry, so at least one page is needed once
	/// swiping is on.
	/// </summary>
	public int swipeTextureCount = 0;
	[HideInInspector]
	public Rect[] rectTextures;
	public float speed;
	private int iAcceralation =0;
	private Rect rectBackButton;
	
	private void Update() {
		
		if(!bEnableSwipe) {
			return;
		}
		
		bool swipeDown = false;
		bool swipeUp = false;
		float swipeX = 0;
		
		if(Application.platform == RuntimePlatform.Android) {
			
			if(Input.touchCount > 0) {
			
				Touch touch = Input.touches[0];
				
				swipeX = touch.position.x;
				
				switch(touch.phase) {
				case TouchPhase.Began:
					startPos = swipeX;
					startTime = Time.time;
					swipeDown = true;
					break;
				
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					swipeTime = Time.time - startTime;
					swipeDist = swipeX - startPos;
					swipeUp = true;
					break;
					
				default:
					swipeDown = false;
					swipeUp = false;
					break;
				}
				
			} else {
				swipeDown = false;
				swipeUp = false;
			}
		} else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			
			if(Input.touchCount > 0) {
			
				Touch touch = Input.touches[0];
				
				swipeX = touch.position.x;
				
				switch(touch.phase) {
				case TouchPhase.Began:
					startPos = swipeX;
					startTime = Time.time;
					swipeDown = true;
					break;
				
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					swipeTime = Time.time - startTime;
					swipeDist = swipeX - startPos;
					swipeUp = true;
					break;
					
				default:
					swipeDown = false;
					swipeUp = false;
					break;
				}
				
			} else {
				swipeDown = false;
				swipeUp = false;
			}
		} else {
			// On desktop, down and up are true only on the frame the button changes state.
			swipeDown = Input.GetMouseButtonDown(0);
			swipeUp = Input.GetMouseButtonUp(0);
			swipeX = Input.mousePosition.x;
		}
		
		if(swipeDown){
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				
				fMousePositionX = swipeX;
				
			} else {
				fMousePositionX = Input.mousePosition.x;
			}
            
			bPressedButton = true;
        }
 		
		if(swipeUp) {
			bPressedButton = false;
			int currentTextId = 1;
			
			
			// Keeps the last rect whose x is at most half the width: at 800 px wide with x at
			// -500, 300 and 1100, that is index 1, so page 2.
			for(int count=0 ; count<rectTextures.Length ; count++){
				
				Rect rect = rectTextures[count];
				
				if(rect.x <= Screen.width/2) {
						currentTextId = count+1;
				}
			}
			
			iCurrentTextureId = currentTextId;
		}
		
		if(!bPressedButton){
			
			for(int count=0 ; count<rectTextures.Length ; count++){
				
				// Places the current page at 0; with page 2 current at 800 px wide, the targets
				// are -800, 0 and 800.
				float targetPositionX = (count - (iCurrentTextureId - 1))*Screen.width;
				Rect rect = rectTextures[count];
				// SmoothStep clamps Time.deltaTime*speed to 0..1 and returns a point between the
				// current x and the target, so pages close in each frame without overshooting.
				rect.x = Mathf.SmoothStep(rect.x, targetPositionX, Time.deltaTime*speed);
				rectTextures[count] = rect;		
			}
		}
		
		if(bPressedButton){
			
			float multiplier=1;
			
			// Scroll right - to LEFT
			if(swipeX>fMousePositionX){
				Debug.Log("Drag left");
				
				float drag = swipeX-fMousePositionX;
				
				// Touch device customisations
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					
					// swipeDist and swipeTime are set only when a touch ends, so here they hold
					// the previous swipe's values: a 400 px swipe on an 800 px screen in 0.25 s
					// gives 2 and doubles the drag, while ratios up to 1 leave it unchanged.
					multiplier = Mathf.Abs(swipeDist/Screen.width)/swipeTime;
	             	if(multiplier>1)
						drag = drag*multiplier;
				}
				
				
				// Moves right only while the first page is left of 0, so dragging stops at the
				// first page; the check on the last page below does the same at the other end.
				if(rectTextures[0].x<0){
					for(int count=0 ; count<rectTextures.Length ; count++){
						Rect rect = rectTextures[count];
						rect.x = rect.x + drag;
						rectTextures[count] = rect;		
					}
					// Keep draging points as current fingers touch
					fMousePositionX = swipeX;
				}
			} else if(swipeX<fMousePositionX) {
				//Scroll left- to RIGHT
				Debug.Log("Drag right");
				
				float drag = fMousePositionX-swipeX;
				
				// Touch device customisations
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					
					multiplier = Mathf.Abs(swipeDist/Screen.width)/swipeTime;
					if(multiplier>1)
						drag = drag*multiplier;
				}
				
				 			
				if(rectTextures[rectTextures.Length-1].x>0){
					for(int count=0 ; count<rectTextures.Length ; count++){
						Rect rect = rectTextures[count];
						rect.x = rect.x - drag;
						rectTextures[count] = rect;		
					}
					fMousePositionX = swipeX;
				}
			}
			
		}
		
		
		
		
	}
	
	
	private bool bPressedButton = false;
	private float fMousePositionX = 0;
	 
	private Rect[] rectTempTextures;
	 
	 
	 // Time start and end is used to represent the speed of the swipe
	 private float startPos;
	 private float startTime;
	 private float swipeTime;
	 private float swipeDist;
	
}
