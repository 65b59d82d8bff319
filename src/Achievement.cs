/*
 * Watches shared game counters every frame and, when one first crosses an achievement threshold,
 * stores the unlock through BoxesGame and queues its ID. Update then starts queued items one at a
 * time through ShowAchievementAnimation, which loads the name and raises the slide-in flag. OnGUI
 * runs the banner as a timed state machine: slide in from the right edge, hold, slide back out,
 * then drop the queue entry and clear bRunningAnimation so Update can start the next one. While a
 * banner runs, a looping picture animation is drawn at its left edge.
 */
using UnityEngine;
using System.Collections;

public class Achievement : MonoBehaviour {
	
	public GUISkin skin;
	public GUISkin skinSmallScreen;
	
	
	/// <summary>
	/// Frames of the looping banner icon; at least one texture is needed, because OnGUI indexes
	/// this array whenever an animation runs.
	/// </summary>
	public Texture[] taAchievedPics;

	private Rect rectSlider;
	
	private Rect rectSliderAchievedPic;
	
	
	private int iCurrentAchievedPicId = 0;
	private float fAchievedAnimationTimer = 0;
	private float fAchievedAnimationTimeValue = 0.1f;
	
	private string sAchievementName = string.Empty; 
	private bool bMoveForwardSlider = false;
	private bool bMoveBackSlider = false;
	private bool bWaitSliderOnScreen = false;
	
	/// <summary>
	/// Queue of boxed int achievement IDs waiting to be shown; Update casts entries back to int, so
	/// only ints may be added.
	/// </summary>
	private ArrayList alAchievements = new ArrayList();
	
	private bool bRunningAnimation = false;
	
	/// <summary>
	/// Update only ever sets this to 0, so OnGUI removes the head of the queue and achievements
	/// show first-in, first-out.
	/// </summary>
	private int iCurrentAnimationArraylistID;
	
	private float fSliderMovenmentTimer = 0;
	/// <summary>
	/// Delay before the next slider step: 0.01 s while moving, 2 s during the hold.
	/// </summary>
	private float fSliderMovenmentTimeValue = 0.01f;
	/// <summary>
	/// How far the banner has slid in from the right edge, in pixels.
	/// </summary>
	private float fSliderGuiValue = 0;
	
	private float fRectSliderWidth;
	
	// Use this for initialization
	void Start () {
		// Fixed once at start-up from the screen width; a 1000 px screen gives 449 px.
		fRectSliderWidth = Screen.width*0.449f;
	}
	
	
	// Update is called once per frame
	private void Update () {
		
		// Each block fires only while its flag is false; WritePlayerPreps re-reads every flag, so
		// the flag turns true at once and the achievement is queued a single time even though the
		// counter stays past its threshold.
		if(!BoxesGame.bAchieved_INVINCIBILITY_2) {
			// Achieved Invincible 2 times
			if(BoxesGame.iInvincibilityCount==2) {
				// Exact equality, unlike the >= checks below, so this fires only on a frame where
				// the count is exactly 2.
				BoxesGame.WritePlayerPreps(BoxesGame.INVINCIBILITY_2, true);
				alAchievements.Add(BoxesGame.INVINCIBILITY_2);
			}
		}
		
		if(!BoxesGame.bAchieved_INVINCIBILITY_4) {
			// Achieved Invincible 4 times
			if(BoxesGame.iInvincibilityCount==4) {
				BoxesGame.WritePlayerPreps(BoxesGame.INVINCIBILITY_4, true);
				alAchievements.Add(BoxesGame.INVINCIBILITY_4);
			}	
		}
		
		if(!BoxesGame.bAchieved_BLACK_DODGE_30) {
			// Achieved dodge 30 black boxes 
			if(BoxesGame.iBlackDodgeCount>=30) {
				BoxesGame.WritePlayerPreps(BoxesGame.BLACK_DODGE_30, true);
				alAchievements.Add(BoxesGame.BLACK_DODGE_30);
			}	
		}
		
		if(!BoxesGame.bAchieved_BLACK_DODGE_80) {
			// Achieved dodge 80 black boxes 
			if(BoxesGame.iBlackDodgeCount>=80) {
				BoxesGame.WritePlayerPreps(BoxesGame.BLACK_DODGE_80, true);
				alAchievements.Add(BoxesGame.BLACK_DODGE_80);
			}	
		}
		
		if(!BoxesGame.bAchieved_MISSID_10_RED) {
			// Achieved Miss 10 Red Boxes 
			if(BoxesGame.iMissedRedCount>=10) {
				BoxesGame.WritePlayerPreps(BoxesGame.MISSID_10_RED, true);
				alAchievements.Add(BoxesGame.MISSID_10_RED);
			}	
		}
		
		if(!BoxesGame.bAchieved_SHIELD_10) {
			// Achieved 10 squares protected by shield 
			if(BoxesGame.iShieldCount>=10) {
				BoxesGame.WritePlayerPreps(BoxesGame.SHIELD_10, true);
				alAchievements.Add(BoxesGame.SHIELD_10);
			}	
		}
		
		if(!BoxesGame.bAchieved_KILL_BLACK_10_INVINCIBLE_MODE) {
			// Achieved kill 10 black boxes when Invincible
			if(BoxesGame.iInvincibilityDestroyCount>=10) {
				BoxesGame.WritePlayerPreps(BoxesGame.KILL_BLACK_10_INVINCIBLE_MODE, true);
				alAchievements.Add(BoxesGame.KILL_BLACK_10_INVINCIBLE_MODE);
			}	
		}

		if(!BoxesGame.bAchieved_KILL_BLACK_30_INVINCIBLE_MODE) {
			// Achieved kill 30 black boxes when Invincible
			if(BoxesGame.iInvincibilityDestroyCount>=30) {
				BoxesGame.WritePlayerPreps(BoxesGame.KILL_BLACK_30_INVINCIBLE_MODE, true);
				alAchievements.Add(BoxesGame.KILL_BLACK_30_INVINCIBLE_MODE);
			}	
		}
		
		if(!BoxesGame.bAchieved_KILL_BLACK_50_INVINCIBLE_MODE) {
			// Achieved kill 50 black boxes when Invincible
			if(BoxesGame.iInvincibilityDestroyCount>=50) {
				BoxesGame.WritePlayerPreps(BoxesGame.KILL_BLACK_50_INVINCIBLE_MODE, true);
				alAchievements.Add(BoxesGame.KILL_BLACK_50_INVINCIBLE_MODE);
			}	
		}
		
		if(!BoxesGame.bAchieved_FULL_POWER) {
			// Achieved fill power bar with Power Up
			if(BoxesGame.fSlowMotionValue>=1) {
				BoxesGame.WritePlayerPreps(BoxesGame.FULL_POWER, true);
				alAchievements.Add(BoxesGame.FULL_POWER);
			}	
		}
		
		if(!BoxesGame.bAchieved_GOOD_SCORE) {
			// Achieved over 3000 points
			if(BoxesGame.iTotalScores>=3000) {
				BoxesGame.WritePlayerPreps(BoxesGame.GOOD_SCORE, true);
				alAchievements.Add(BoxesGame.GOOD_SCORE);
			}	
		}		
		
		if(!BoxesGame.bAchieved_GREAT_SCORE) {
			// Achieved over 5000 points
			if(BoxesGame.iTotalScores>=5000) {
				BoxesGame.WritePlayerPreps(BoxesGame.GREAT_SCORE, true);
				alAchievements.Add(BoxesGame.GREAT_SCORE);
			}	
		}		
		
		if(!BoxesGame.bAchieved_DOMINATING_SCORE) {
			// Achieved over 8000 points
			if(BoxesGame.iTotalScores>=8000) {
				BoxesGame.WritePlayerPreps(BoxesGame.DOMINATING_SCORE, true);
				alAchievements.Add(BoxesGame.DOMINATING_SCORE);
			}	
		}
		
		if(!BoxesGame.bAchieved_CLOSE_CALL) {
			// Achieved black box close to the white box
			if(WhiteBox.bClose) {
				BoxesGame.WritePlayerPreps(BoxesGame.CLOSE_CALL, true);
				alAchievements.Add(BoxesGame.CLOSE_CALL);
			}	
		}		
		
		// Starts the head of the queue only when no banner is running; bRunningAnimation is then
		// true, so the next pass breaks and at most one animation starts per frame.
		for(int count=0 ; count<alAchievements.Count ; count++) {
			if(!bRunningAnimation) {
				iCurrentAnimationArraylistID = count;
				ShowAchievementAnimation((int) alAchievements[count]);
			} else {
				break;
			}
		}
		
	}
	
	
	
	
	private void OnGUI() {
		// The same 600 px width split also picks the smaller icon size below.
		if(Screen.width<600) {
			GUI.skin = skinSmallScreen;
		} else {
			GUI.skin = skin;
		}
		
		
		
		if(bMoveForwardSlider || bWaitSliderOnScreen || bMoveBackSlider) {
			// Steps are gated by time rather than by call, so the extra OnGUI calls within one
			// frame see the same Time.time and do not move the banner twice.
			if(fSliderMovenmentTimeValue+fSliderMovenmentTimer < Time.time) {
				// Once the 2 s hold set below has passed, switches to the back phase with the fast
				// 0.01 s step.
				if(bWaitSliderOnScreen) {
					// Start move back the silder
					bWaitSliderOnScreen = false;
					bMoveBackSlider = true;
					fSliderMovenmentTimeValue = 0.01f;
				} else if(bMoveBackSlider){
					// Each step is 1.04% of screen width; on a 1000 px screen that is 10.4 px
					// every 0.01 s.
					fSliderGuiValue -= Screen.width*0.0104f;
					fSliderMovenmentTimeValue = 0.01f;
				} else if(bMoveForwardSlider){
					fSliderGuiValue += Screen.width*0.0104f;
					fSliderMovenmentTimeValue = 0.01f;
				}
				fSliderMovenmentTimer = Time.time;
			}
			// x is measured from the right edge, so a growing fSliderGuiValue pulls the banner
			// left onto the screen.
			rectSlider = new Rect(Screen.width - fSliderGuiValue, Screen.height*0.92f, fRectSliderWidth, Screen.height*0.07343f);
			GUI.Label(rectSlider, "     "+ sAchievementName, "ACHIEVEMENT_NAME");
			// Stop movement
			if(fSliderGuiValue>=fRectSliderWidth-10 && bMoveForwardSlider)  {
				bMoveForwardSlider = false;
				bWaitSliderOnScreen = true;
				fSliderMovenmentTimeValue = 2;
			}
			
			// Ends once the banner is back at or past the right edge; removing the entry and
			// clearing bRunningAnimation lets Update start the next queued achievement.
			if(fSliderGuiValue<=0 && bMoveBackSlider) {				
				bMoveBackSlider = false;
				sAchievementName = string.Empty;
				alAchievements.RemoveAt(iCurrentAnimationArraylistID);
				bRunningAnimation = false;
			}
		}
		
		if(bRunningAnimation) {
			// Animate achieved picture
			if(fAchievedAnimationTimer+fAchievedAnimationTimeValue<Time.time) {
				// Steps to the next picture and wraps past the last, so the loop runs 0 to Length-1.
				fAchievedAnimationTimer = Time.time;
				iCurrentAchievedPicId ++;
				if(iCurrentAchievedPicId >= taAchievedPics.Length) {
					iCurrentAchievedPicId = 0;
				}
			}
			
			// The icon is offset from rectSlider, so it sits just inside the banner's top-left
			// corner and slides with it.
			if(Screen.width<600) {
				rectSliderAchievedPic = new Rect(rectSlider.x+Screen.width*0.0052f, rectSlider.y+Screen.height*0.0078125f, Screen.width*0.04513f, Screen.height*0.03853f);
			} else {
				rectSliderAchievedPic = new Rect(rectSlider.x+Screen.width*0.0052f, rectSlider.y+Screen.height*0.0078125f, Screen.width*0.0677f, Screen.height*0.0578f);
			}
			GUI.DrawTexture(rectSliderAchievedPic, taAchievedPics[iCurrentAchievedPicId]);
		}

	}
	
	
	
	
	
	/// <summary>
	/// Resets the icon to its first frame and starts the slide-in; fSliderGuiValue is not reset, so
	/// the banner starts where the previous back phase left it, at zero or just below.
	/// </summary>
	public void ShowAchievementAnimation(int iAchievementId) {
		Debug.Log("Running Animation : true ");
		bRunningAnimation = true;
		
		iCurrentAchievedPicId = 0;
		fAchievedAnimationTimer = Time.time;
		
		ArrayList alTexts = BoxesGame.GetTexts(iAchievementId);
		// GetTexts returns name then description; only the name is shown.
		sAchievementName = (string)alTexts[0];
		
		fSliderMovenmentTimer = Time.time;
		bMoveForwardSlider = true;
	}

}
