/*
 * Holds the game's shared state as static fields that other scripts read and write directly: run
 * flags, score, slow-motion level, screen bounds and achievement counters. Each achievement has an
 * int ID and a cached unlocked flag, and most also have a counter; the flags persist in
 * PlayerPrefs under "Achievement" plus the ID, with 1 meaning unlocked. WritePlayerPreps stores
 * one flag and then refreshes every cached flag through ReadAchievementStatus, so callers see the
 * change at once. ResetGame restores per-run values without touching stored unlocks, and GetTexts
 * maps an ID to its display name and description.
 */
using UnityEngine;
using System.Collections;

public static class BoxesGame {
	
	public static bool bGamePause = false;
	public static bool bGameOver = false;
	public static bool bRestart = false;
	public static bool bRestartGameManager = false;
	public static bool bReverseCounter = false; 
	
	public static ArrayList alBoxes = new ArrayList();
	
	public static int iTotalScores = 0;
	
	/// <summary>
	/// Starts each run at 0.2; Achievement treats reaching 1 as a full power bar.
	/// </summary>
	public static float fSlowMotionValue = 0.2f;
	public static bool bEnableSlowMotion= false;
	
	public static float fGenerateBoxStartTimeValue = 3.5f;
	
	public static float fLeftSideOfScreenToWorld;
	public static float fRightSideOfScreenToWorld;
	public static float fTopSideOfScreenToWorld;
	public static float fBottomSideOfScreenToWorld;
	
	public static Rect rectSlowButtonArea;
	
	public static float fTimerInGame = 0;
	
	public const	string BLACK_BOX_CRASH = "BLACK_BOX_CRASH";
	public const	string RED_BOX_CRASH = "RED_BOX_CRASH";
	public const	string BLUE_BOX_CRASH = "BLUE_BOX_CRASH";
	public const	string GREEN_BOX_CRASH = "BLUE_BOX_CRASH";
	public const	string YELLOW_BOX_CRASH = "YELLOW_BOX_CRASH";
	
	/// <summary>
	/// Set by CollisionDetect while a black box is inside its trigger; CollisionDetect copies it
	/// into WhiteBox.bClose, which unlocks CLOSE_CALL.
	/// </summary>
	public static bool bStayBlackBoxInDetectCollider = false;

	// ACHIEVEMENT
	public static OpenFeintFacade openfeint;
	
	public static bool bEnableSounds = true;
	public static bool bEnableMusic = true;
	
	public static ArrayList alBlackBoxesInDetectCollider = new ArrayList();

	// Achievement
	public const int INVINCIBILITY_2 = 0;
	/// <summary>
	/// IDs 0 to 16 are distinct and serve both as switch cases and as the suffix of each
	/// PlayerPrefs key, so renumbering one points it at a different stored unlock. Each bAchieved_
	/// flag is a cache that stays false until ReadAchievementStatus fills it.
	/// </summary>
	public static bool bAchieved_INVINCIBILITY_2 = false;
	/// <summary>
	/// Shared by IDs 0 and 1: the same count unlocks one at exactly 2 and the other at exactly 4.
	/// </summary>
	public static int iInvincibilityCount = 0;
	public const int INVINCIBILITY_4 = 1;
	public static bool bAchieved_INVINCIBILITY_4 = false;

	public const int BLACK_DODGE_30 = 2;
	public static bool bAchieved_BLACK_DODGE_30 = false;
	/// <summary>
	/// Shared by IDs 2 and 3, which unlock at 30 and 80.
	/// </summary>
	public static int iBlackDodgeCount = 0;
	public const int BLACK_DODGE_80 = 3;
	public static bool bAchieved_BLACK_DODGE_80 = false;

	public const int MISSID_10_RED = 4;
	public static bool bAchieved_MISSID_10_RED = false;
	public static int iMissedRedCount = 0;
	public static int iDestroyedTotalBoxes = 0;
	public const int SHIELD_10 = 5;
	public static bool bAchieved_SHIELD_10 = false;
	public static int iShieldCount = 0;
	/// <summary>
	/// IDs 6 to 8 have no counter and are not checked in Achievement.Update.
	/// </summary>
	public const int READ_HELP = 6;
	public static bool bAchieved_READ_HELP = false;
	public const int READ_CREDITS = 7;
	public static bool bAchieved_READ_CREDITS = false;
	public const int READ_ACHIEVEMENT = 8;
	public static bool bAchieved_READ_ACHIEVEMENT = false;

	public const int KILL_BLACK_10_INVINCIBLE_MODE = 9;
	public static bool bAchieved_KILL_BLACK_10_INVINCIBLE_MODE = false;
	/// <summary>
	/// One counter drives IDs 9, 10 and 11 at 10, 30 and 50.
	/// </summary>
	public static int iInvincibilityDestroyCount = 0;
	public const int KILL_BLACK_30_INVINCIBLE_MODE = 10;
	public static bool bAchieved_KILL_BLACK_30_INVINCIBLE_MODE = false;
	public const int KILL_BLACK_50_INVINCIBLE_MODE = 11;
	public static bool bAchieved_KILL_BLACK_50_INVINCIBLE_MODE = false;	
	
	public const int FULL_POWER = 12;
	public static bool bAchieved_FULL_POWER = false;
	
	public const int GOOD_SCORE = 13;
	public static bool bAchieved_GOOD_SCORE = false;
	public const int GREAT_SCORE = 14;
	public static bool bAchieved_GREAT_SCORE = false;
	public const int DOMINATING_SCORE = 15;
	public static bool bAchieved_DOMINATING_SCORE = false;
	public const int CLOSE_CALL = 16;
	public static bool bAchieved_CLOSE_CALL = false;
	
	
	public static string sLeaderboardID = "LEADERBOARD_ID";

	
	/// <summary>
	/// Starts a new run by replacing the box list, zeroing score, timer and every achievement
	/// counter, and restoring WhiteBox's size and state fields. Unlocked flags and PlayerPrefs are
	/// left alone, so unlocks survive, and thresholds checked afterward count from zero again.
	/// bRestart, bReverseCounter and bRestartGameManager are set true here, unlike bGameOver and
	/// bGamePause, which are cleared.
	/// </summary>
	public static void ResetGame() {
		// A new list rather than Clear(), so any code still holding the old list keeps its
		// contents.
		alBoxes = new ArrayList();
		
		iTotalScores = 0;
		
		fSlowMotionValue = 0.2f;
		bEnableSlowMotion = false;
		bGamePause = false;
		fGenerateBoxStartTimeValue = 3.5f;
		bGameOver = false;
		fTimerInGame = 0;
		bRestart = true;
		bReverseCounter = true;
		bRestartGameManager = true;
		
		bStayBlackBoxInDetectCollider = false;
		
		// Achievement
		iInvincibilityCount = 0;
		iInvincibilityDestroyCount = 0;
		iBlackDodgeCount = 0;
		iMissedRedCount = 0;
		iShieldCount = 0;
		iDestroyedTotalBoxes = 0;
		
		// Variables to reset after test
		WhiteBox.fWidth = 1.2f;
		WhiteBox.fHeight = 1f;
		WhiteBox.fWidthInvincible = 2f;
		WhiteBox.fHeightInvincible = 1.4f;
		
		WhiteBox.bNormal = true;
		WhiteBox.bInvincible = false;
		WhiteBox.bHasGuard = false;
		
		WhiteBox.bHappy = false;
		WhiteBox.bClose = false;
		WhiteBox.bCryGameOver = false;
		WhiteBox.bSlowMotion = false;
		WhiteBox.fIncreaseRatio = 0;
	}

	/// <summary>
	/// Reads the cached flag, not PlayerPrefs; for example, 5 returns bAchieved_SHIELD_10, and an
	/// unknown ID falls to default and returns false.
	/// </summary>
	public static bool GetAchievementStatus(int iAchievementId) {
		bool bOk = false;
		
		switch(iAchievementId) {
			case BLACK_DODGE_30: 
				bOk = bAchieved_BLACK_DODGE_30;
				break;
			case MISSID_10_RED: 
				bOk = bAchieved_MISSID_10_RED;
				break;
			case SHIELD_10: 
				bOk = bAchieved_SHIELD_10;
				break;
			case BLACK_DODGE_80: 
				bOk = bAchieved_BLACK_DODGE_80;
				break;
			case KILL_BLACK_10_INVINCIBLE_MODE: 
				bOk = bAchieved_KILL_BLACK_10_INVINCIBLE_MODE;
				break;
			case KILL_BLACK_30_INVINCIBLE_MODE: 
				bOk = bAchieved_KILL_BLACK_30_INVINCIBLE_MODE;
				break;
			case KILL_BLACK_50_INVINCIBLE_MODE: 
				bOk = bAchieved_KILL_BLACK_50_INVINCIBLE_MODE;
				break;
			case FULL_POWER: 
				bOk = bAchieved_FULL_POWER;
				break;
			case READ_HELP: 
				bOk = bAchieved_READ_HELP;
				break;
			case READ_CREDITS: 
				bOk = bAchieved_READ_CREDITS;
				break;
			case READ_ACHIEVEMENT: 
				bOk = bAchieved_READ_ACHIEVEMENT;
				break;
			case GOOD_SCORE: 
				bOk = bAchieved_GOOD_SCORE;
				break;
			case GREAT_SCORE: 
				bOk = bAchieved_GREAT_SCORE;
				break;
			case DOMINATING_SCORE: 
				bOk = bAchieved_DOMINATING_SCORE;
				break;
			case INVINCIBILITY_2: 
				bOk = bAchieved_INVINCIBILITY_2;
				break;
			case INVINCIBILITY_4: 
				bOk = bAchieved_INVINCIBILITY_4;
				break;
			case CLOSE_CALL: 
				bOk = bAchieved_CLOSE_CALL;
				break;
			default:
				break;
		}
		
		return bOk;
	}
	
	/// <summary>
	/// Reloads all 17 cached flags from PlayerPrefs; WritePlayerPreps calls it after every write.
	/// </summary>
	public static void ReadAchievementStatus() {
		bAchieved_INVINCIBILITY_2 = ReadPlayerPreps(INVINCIBILITY_2);
		bAchieved_INVINCIBILITY_4 = ReadPlayerPreps(INVINCIBILITY_4);
		bAchieved_BLACK_DODGE_30 = ReadPlayerPreps(BLACK_DODGE_30);
		bAchieved_BLACK_DODGE_80 = ReadPlayerPreps(BLACK_DODGE_80);
		bAchieved_MISSID_10_RED = ReadPlayerPreps(MISSID_10_RED);
		bAchieved_SHIELD_10 = ReadPlayerPreps(SHIELD_10);
		bAchieved_READ_HELP = ReadPlayerPreps(READ_HELP);
		bAchieved_READ_CREDITS = ReadPlayerPreps(READ_CREDITS);
		bAchieved_READ_ACHIEVEMENT = ReadPlayerPreps(READ_ACHIEVEMENT);
		bAchieved_KILL_BLACK_10_INVINCIBLE_MODE = ReadPlayerPreps(KILL_BLACK_10_INVINCIBLE_MODE);
		bAchieved_KILL_BLACK_30_INVINCIBLE_MODE = ReadPlayerPreps(KILL_BLACK_30_INVINCIBLE_MODE);
		bAchieved_KILL_BLACK_50_INVINCIBLE_MODE = ReadPlayerPreps(KILL_BLACK_50_INVINCIBLE_MODE);
		bAchieved_FULL_POWER = ReadPlayerPreps(FULL_POWER);
		bAchieved_GOOD_SCORE = ReadPlayerPreps(GOOD_SCORE); 
		bAchieved_GREAT_SCORE = ReadPlayerPreps(GREAT_SCORE); 
		bAchieved_DOMINATING_SCORE = ReadPlayerPreps(DOMINATING_SCORE); 
		bAchieved_CLOSE_CALL = ReadPlayerPreps(CLOSE_CALL);
	}
	
	/// <summary>
	/// Stores 1 for true and 0 for false under "Achievement" plus the ID, so (5, true) sets
	/// "Achievement5" to 1, and passing false relocks. The full reload afterward keeps the cached
	/// flag in step with the stored value.
	/// </summary>
	public static void WritePlayerPreps(int iAchievementId, bool bOK) {
		int bValue = 0;
		if(bOK)
			bValue = 1;
		
		PlayerPrefs.SetInt("Achievement"+iAchievementId, bValue);
		
		ReadAchievementStatus();
	}
	
	/// <summary>
	/// Only a stored 1 counts as unlocked; a missing key reads as GetInt's default 0 and therefore
	/// as false.
	/// </summary>
	private static bool ReadPlayerPreps(int iAchievementId) {
		bool bOk = false;
		
		int iPlayerPreps = PlayerPrefs.GetInt("Achievement"+iAchievementId);
		
		if(iPlayerPreps==1) {
			bOk = true;
		}
		
		return bOk;
	}
	
	/// <summary>
	/// Returns a new two-element ArrayList with the name at index 0 and the description at index 1.
	/// IDs outside 0 to 16 get placeholder text rather than an error.
	/// </summary>
	public static ArrayList GetTexts(int textId) {
		string sName = string.Empty;
		string sDescription =string.Empty;
		
		switch (textId){

			// DODGE BLACK 1
			case BLACK_DODGE_30: 
				sName = "I'm dodgy";
				sDescription = "Successfully dodge 30 black squares";
				break;
			// Missed Red
			case MISSID_10_RED: 
				sName = "Red looks black";
				sDescription = "Missed 10 red squares";
				break;
			// SHIELD
			case SHIELD_10: 
				sName = "Someone save me";
				sDescription = "Saved by the shield 10 times";
				break;
			// DODGE BLACK 2	
			case BLACK_DODGE_80: 
				sName = "Artful dodger";
				sDescription = "Successfully and Artfully dodged 80 black squares";
				break;
			// KILL_BLACK10_INVINCIBLE 9
			case KILL_BLACK_10_INVINCIBLE_MODE: 
				sName = "I'm hard";
				sDescription = "killed 10 black squares when invincible";
				break;
			// KILL_BLACK30_INVINCIBLE 10
			case KILL_BLACK_30_INVINCIBLE_MODE: 
				sName = "I'm strong";
				sDescription = "killed 30 black squares when invincible";
				break;
			// KILL_BLACK50_INVINCIBLE 11
			case KILL_BLACK_50_INVINCIBLE_MODE: 
				sName = "I'm super";
				sDescription = "killed 50 black squares when invincible";
				break;
			// FULL_POWER_BAR 12
			case FULL_POWER: 
				sName = "Full power";
				sDescription = "Fill your power bar to max!!!";
				break;
			// READ_HELP 6
			case READ_HELP: 
				sName = "Help wanted";
				sDescription = "Now you know how to play";
				break;
			// READ_CREDITS 7 
			case READ_CREDITS: 
				sName = "Now you know";
				sDescription = "Read the credits to see who made this awesome game";
				break;
			// READ_ACHIEVEMENT 8
			case READ_ACHIEVEMENT: 
				sName = "For the compulsive";
				sDescription = "Read the achievements to see what you have and have not achieved";
				break;			
			// over 3000 point
			case GOOD_SCORE: 
				sName = "Good score";
				sDescription = "Earn over 3000 points";
				break;
			// over 5000 point
			case GREAT_SCORE: 
				sName = "Great score!";
				sDescription = "Earn over 5000 points";
				break;
			// over 8000 point
			case DOMINATING_SCORE: 
				sName = "Dominating!";
				sDescription = "Earn over 8000 points";
				break;
			// Invincibility 2
			case INVINCIBILITY_2: 
				sName = "Just a little help";
				sDescription = "Collected 2 invincible power ups";
				break;
			// Invincibility 4
			case INVINCIBILITY_4: 
				sName = "All the help I can get";
				sDescription = "Collected 4 invincible power ups";
				break;
			case CLOSE_CALL: 
				sName = "got close to death!";
				sDescription = "got too close for comfort!";
				break;	
			default:
				sName = "not implemented";
				sDescription = "dipstick";
				break;
		}
		
		ArrayList alReturnList = new ArrayList();
		alReturnList.Add(sName);
		alReturnList.Add(sDescription);
		
		return alReturnList;
	}

}
