/*
 * Sets the pace of play each frame. It handles a restart request by resetting its own counters and
 * the spawner's, then, while enabled and not paused, over or counting down, spawns a black box on
 * a shrinking interval. Every few black boxes it adds a red, yellow or green box, and on its own
 * timer it adds a blue box.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public WhiteBoxControl	WBControl;
	public	GameBoxesManager		gameBoxesManager;
	
	private float			fGenerateBoxTimer;
	private bool		 	bStartGenerateGameBox;
	private float			fBlueBoxTimer;
	
	private bool			bEnableGameManager	= false;
	private bool			bResetGameManager	= false;
	/// <summary>
	/// Red and yellow boxes come after this many black spawns; the count is rerolled each time one
	/// appears.
	/// </summary>
	private int				iRandRedBox		= 3;
	private int				iRandYellowBox	= 20;
	private int				iTempBlackBoxForRed= 0;
	private int				iTempBlackBoxForYellow = 0;
			
	/// <summary>
	/// The first blue box comes after 15 seconds; later ones come every 25 seconds.
	/// </summary>
	private float			fTimeForBlueBoxValue= 15;
	
	private float			fGenerateTime = 0.01f;
	
	void Start () 
	{
		fGenerateBoxTimer		= Time.time;
		fBlueBoxTimer			= Time.time;
	}
	
	public bool EnableGameManager
	{
		get
		{
			return bEnableGameManager;
		}
		
		// Resetting both timers on enable stops time spent disabled from triggering a spawn the
		// moment play resumes.
		set
		{
			bEnableGameManager	= value;
			WBControl.EnableWhiteBox	= value;
			
			if(value==true)
			{
				fGenerateBoxTimer	= Time.time;
				fBlueBoxTimer		= Time.time;
			}
		}
	}
	
	void Update () 
	{
		// A one-shot request: the flag is cleared at the end, so the reset runs once. It is
		// handled before the pause and game-over gate below.
		if(BoxesGame.bRestartGameManager==true)
		{
			bResetGameManager	= true;		
			iRandRedBox		= 3;
			iRandYellowBox	= 20;
			iTempBlackBoxForRed= 0;
			iTempBlackBoxForYellow = 0;
			fBlueBoxTimer		= Time.time;
			fTimeForBlueBoxValue	= 15;
			
			WBControl.transform.position = new Vector3(0,0,0);
			gameBoxesManager.fLastVelocity 		= 150f;
			gameBoxesManager.iLastRandBoxSize	= 2;
				
			gameBoxesManager.iBlackBoxCount	= 0;
			gameBoxesManager.iYellowBoxCount= 0;
			gameBoxesManager.iBlueBoxCount	= 0;
			gameBoxesManager.iGreenBoxCount	= 0;
			gameBoxesManager.iRedBoxCount	= 0;
			
			BoxesGame.bRestartGameManager		= false;
		}

		if(!bEnableGameManager || BoxesGame.bGamePause || BoxesGame.bGameOver || BoxesGame.bReverseCounter)
		{
			return;
		}
		
		// The gap between black spawns is 6 minus fGenerateBoxStartTimeValue seconds, so a value
		// of 5 means one black box per second.
		if(fGenerateBoxTimer+(6-BoxesGame.fGenerateBoxStartTimeValue)<=Time.time)
		{
			float 	timeValue	= 0.2f;
			
			// The current value picks the third argument for the Mathfx.Hermite update below:
			// 0.1–0.4 between 4 and 4.5, 0.3–0.5 from 4.5 to 5.2, 0.06–0.1 from 5.2 up, and 0.2
			// otherwise. Slow motion overrides all of these with 0.05.
			if(BoxesGame.fGenerateBoxStartTimeValue>4f && BoxesGame.fGenerateBoxStartTimeValue<4.5f)
			{
				timeValue	= UnityEngine.Random.Range(0.1f, 0.4f);
			}

			if(BoxesGame.fGenerateBoxStartTimeValue>=4.5f && BoxesGame.fGenerateBoxStartTimeValue<5.2f)
			{
				timeValue	= UnityEngine.Random.Range(0.3f, 0.5f);
			}
			else if(BoxesGame.fGenerateBoxStartTimeValue>=5.2f)
			{
				timeValue	= UnityEngine.Random.Range(0.06f, 0.1f);
			}
			
			if(WhiteBox.bSlowMotion)
			{
				timeValue	= 0.05f;
			}
			
			// This value is recomputed from itself, 5.4 and timeValue on every spawn; if it
			// approaches 5.4, the spawn gap approaches 0.6 seconds.
			BoxesGame.fGenerateBoxStartTimeValue	= Mathfx.Hermite(BoxesGame.fGenerateBoxStartTimeValue	,	5.4f,	timeValue);
			
			fGenerateBoxTimer	= Time.time;
			gameBoxesManager.GenerateGameBox(GameBoxesManager.BoxType.EN_Black);
			iTempBlackBoxForRed++;
			iTempBlackBoxForYellow++;
			
			// The counter resets to 0 on each red spawn, so the modulo acts as an equality test;
			// the next gap is Range(2,4), which is 2 or 3 black boxes.
			if(iTempBlackBoxForRed%iRandRedBox==0)
			{
				iRandRedBox = UnityEngine.Random.Range(2,4);
				iTempBlackBoxForRed = 0;
			    gameBoxesManager.GenerateGameBox(GameBoxesManager.BoxType.EN_Red);
			}
			
			if(iTempBlackBoxForYellow%iRandYellowBox==0)
			{
				// The next gap is 19, 20 or 21 black boxes.
				iRandYellowBox = UnityEngine.Random.Range(19,22);
				iTempBlackBoxForYellow = 0;
				gameBoxesManager.GenerateGameBox(GameBoxesManager.BoxType.EN_Yellow);
			}
			
			// The integer Range returns 30 to 37. Green spawns when the black-box counter, just
			// incremented by the black spawn above, is a multiple of that roll; for example,
			// counter 35 with a roll of 35.
			float	fGeneratePossibility	= UnityEngine.Random.Range(30,38);
			if(gameBoxesManager.iBlackBoxCount%fGeneratePossibility==0)
			{
				gameBoxesManager.GenerateGameBox(GameBoxesManager.BoxType.EN_Green);
			}
		}
		
		// Unlike the black timer, this timer is checked only while play is running.
		if(fBlueBoxTimer+fTimeForBlueBoxValue<Time.time)
		{
			gameBoxesManager.GenerateGameBox(GameBoxesManager.BoxType.EN_Blue);
			fBlueBoxTimer	= Time.time;
			fTimeForBlueBoxValue 	= 25;
		}
	}
}
