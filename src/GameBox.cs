/*
 * Drives one spawned box from launch to removal. Start sizes the collider and works out a removal
 * line half a box past the side opposite the one the box entered from. Each Update first applies
 * any change in slow motion or pause to the rigidbody, then checks that line; once the box's
 * centre crosses it, a black box is counted as dodged and a red box as missed, the box is taken
 * off the shared list through GameBoxesManager.DeleteGameBox, and the object is destroyed.
 * Separately, when bStartDestroy becomes true, OnGUI hides the sprite, plays the pop sound and
 * grows a splash texture until it reaches full size, then destroys the object.
 */
using UnityEngine;

public class GameBox : MonoBehaviour
{	
	public int		   iBoxId				= -1;
	public string	   sBoxName				= string.Empty;
	
	public GameBoxesManager.BoxType		 EN_BoxType;
	public GameBoxesManager.BoxPosition EN_BoxPosition;
	public bool							bEnableSlowMotion;
	public float						fBoxWidth;
	public float						fBoxHeight;
	public Vector3						v3Speed;
	public GameBoxesManager.BoxSize		EN_Size;
		
						/// <summary>
						/// Set from outside this class; once true, OnGUI runs the splash on every
						/// GUI pass until the object is destroyed.
						/// </summary>
						public bool				bStartDestroy		= false;
		   /// <summary>
		   /// Looked up by name in Update from the box size, and retried each frame while it is
		   /// still null.
		   /// </summary>
		   public AudioSource		auSplashClip	= null;
	
	private GameBoxesManager	gameBoxesManager;
	private float				fLastPositionToScreen;
	private float				fWidth;
	private float				fHight;
	/// <summary>
	/// Remembers whether the slow-motion force change has been applied, so it is applied only once
	/// on entry and undone only once on exit.
	/// </summary>
	private bool				bSetSlowMotion		= false;
	private bool				bSetPause			= false;
	/// <summary>
	/// Velocity saved when the game pauses and given back to the rigidbody when it resumes.
	/// </summary>
	private Vector3				v3CurrentVelocity;
	
							#region Splash
							public	Camera		cam;
							private Rect		rectSplash;
							public	Texture 	tSplash;
							private bool		bStartedSplash		= false;
							private float		fCrashTimer			= 0;
							/// <summary>
							/// Pixels added to the splash width and height on each growth step;
							/// doubled at splash start while WhiteBox.bInvincible is set.
							/// </summary>
							private float		fIncreaseSplash		= 10;
							private float		fCrashTimeValue		= 0.01f;
							#endregion	

	void Start () 
	{
		cam = GameObject.Find("Main Camera").camera;
		rectSplash	= new Rect(100f,0f,0f,0f);
		
		GameObject		goGameBoxesManager	= GameObject.FindGameObjectWithTag("GameBoxesManager");
		gameBoxesManager	= goGameBoxesManager.GetComponent(typeof(GameBoxesManager)) as GameBoxesManager;
		
		if(gameBoxesManager==null)
		{
			Destroy(this);
		}
		
		BoxCollider		thisCollider	= gameObject.GetComponent(typeof(BoxCollider)) as BoxCollider;
		thisCollider.size	= new Vector3(fBoxWidth, fBoxHeight, 1);
		
		// Boxes travel toward the opposite side, so each line sits half a collider past that side:
		// with v2RightTopCorner.x = 8 and a collider 1.2 wide, a box entering from the left is
		// removed once x > 8.6.
		if(EN_BoxPosition==GameBoxesManager.BoxPosition.EN_Left)
		{
			fLastPositionToScreen	= gameBoxesManager.v2RightTopCorner.x+gameObject.collider.bounds.size.x/2;
		}
		else if(EN_BoxPosition==GameBoxesManager.BoxPosition.EN_Top)
		{
			fLastPositionToScreen	= gameBoxesManager.v2RightBottomCorner.y-gameObject.collider.bounds.size.y/2;
		}
		else if(EN_BoxPosition==GameBoxesManager.BoxPosition.EN_Right)
		{
			fLastPositionToScreen	= gameBoxesManager.v2LeftTopCorner.x-gameObject.collider.bounds.size.x/2;
		}
		else if(EN_BoxPosition==GameBoxesManager.BoxPosition.EN_Bottom)
		{
			fLastPositionToScreen	= gameBoxesManager.v2LeftTopCorner.y+gameObject.collider.bounds.size.y/2;
		}
	}

	void Update () 
	{
		if(auSplashClip==null)
		{
			if(EN_Size==GameBoxesManager.BoxSize.EN_Size_0)
			{
				auSplashClip	= GameObject.Find("pop0").audio;
			}
			if(EN_Size==GameBoxesManager.BoxSize.EN_Size_1)
			{
				auSplashClip	= GameObject.Find("pop1").audio;
			}
			if(EN_Size==GameBoxesManager.BoxSize.EN_Size_2)
			{
				auSplashClip	= GameObject.Find("pop2").audio;
			}
			if(EN_Size==GameBoxesManager.BoxSize.EN_Size_3)
			{
				auSplashClip	= GameObject.Find("pop3").audio;
			}
			if(EN_Size==GameBoxesManager.BoxSize.EN_Size_4)
			{
				auSplashClip	= GameObject.Find("pop4").audio;
			}
		}
		
		// Slow motion and pause are applied before the position check, so a frozen box stays on
		// screen.
		CheckSlowMotion();
		CheckPause();
		
		Vector3	v3CurrentPosition = transform.position;
		
		// Only black and red boxes change a counter; boxes of any other type are removed without
		// counting.
		if(EN_BoxPosition==GameBoxesManager.BoxPosition.EN_Left)
		{
			if(v3CurrentPosition.x>fLastPositionToScreen)
			{
				if(EN_BoxType==GameBoxesManager.BoxType.EN_Black)
				{
					BoxesGame.iBlackDodgeCount++;
				}
				
				if(EN_BoxType==GameBoxesManager.BoxType.EN_Red)
				{
					BoxesGame.iMissedRedCount++;
				}
				
				gameBoxesManager.DeleteGameBox(sBoxName);
				Destroy(gameObject);
			}
		}
		else if(EN_BoxPosition==GameBoxesManager.BoxPosition.EN_Top)
		{
			if(v3CurrentPosition.y<fLastPositionToScreen)
			{
				if(EN_BoxType==GameBoxesManager.BoxType.EN_Black)
				{
					BoxesGame.iBlackDodgeCount++;
				}
				
				if(EN_BoxType==GameBoxesManager.BoxType.EN_Red)
				{
					BoxesGame.iMissedRedCount++;
				}
				
				gameBoxesManager.DeleteGameBox(sBoxName);
				Destroy(gameObject);
			}
		}
		else if(EN_BoxPosition==GameBoxesManager.BoxPosition.EN_Right)
		{
			if(v3CurrentPosition.x<fLastPositionToScreen)
			{
				if(EN_BoxType==GameBoxesManager.BoxType.EN_Black)
				{
					BoxesGame.iBlackDodgeCount++;
				}
				
				if(EN_BoxType==GameBoxesManager.BoxType.EN_Red)
				{
					BoxesGame.iMissedRedCount++;
				}
				
				gameBoxesManager.DeleteGameBox(sBoxName);
				Destroy(gameObject);
			}
		}
		else if(EN_BoxPosition==GameBoxesManager.BoxPosition.EN_Bottom)
		{
			if(v3CurrentPosition.y>fLastPositionToScreen)
			{
				if(EN_BoxType==GameBoxesManager.BoxType.EN_Black)
				{
					BoxesGame.iBlackDodgeCount++;
				}
				
				if(EN_BoxType==GameBoxesManager.BoxType.EN_Red)
				{
					BoxesGame.iMissedRedCount++;
				}
				
				gameBoxesManager.DeleteGameBox(sBoxName);
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// Entering slow motion adds -v3Speed + v3Speed/10 = -0.9·v3Speed of force, so for v3Speed
	/// (150,0,0) it adds (-135,0,0); leaving adds (135,0,0) back.
	/// </summary>
	private void CheckSlowMotion()
	{
		if(bSetSlowMotion==false && bEnableSlowMotion==true)
		{
			bSetSlowMotion	= true;
			gameObject.rigidbody.AddForce(-v3Speed);
			gameObject.rigidbody.AddForce(v3Speed/10);
		}
		else if(bEnableSlowMotion==false) 
		{
			if(bSetSlowMotion==true)
			{
				// Takes back the tenth added on entry and restores the force removed then.
				gameObject.rigidbody.AddForce(v3Speed - v3Speed/10);
			}
			bSetSlowMotion	= false;
		}
	}
	
	/// <summary>
	/// Zeroes velocity once when the pause starts; the flag stops later paused frames from
	/// overwriting the saved velocity with zero.
	/// </summary>
	private void CheckPause()
	{
		if(bSetPause==false && BoxesGame.bGamePause==true)
		{
			bSetPause				= true;
			v3CurrentVelocity		= gameObject.rigidbody.velocity;
			gameObject.rigidbody.velocity	= new Vector3(0,0,0);
		}
		else if(BoxesGame.bGamePause==false) 
		{
			if(bSetPause==true)
			{
				gameObject.rigidbody.velocity = v3CurrentVelocity;
			}
			bSetPause	= false;
		}
	}
	
							#region Splash
							private void OnGUI()
							{
								if(bStartDestroy==true)
								{
								 	if(bStartedSplash==false)
									{
										Vector3	pos	= cam.WorldToScreenPoint (transform.position);
										// Screen points count y from the bottom while GUI rects
										// count from the top, so y is flipped; the rect starts at
										// 1×1 on the box centre.
										rectSplash				= new Rect(pos.x, Screen.height - pos.y, 1, 1);
										
										if(WhiteBox.bInvincible)
										{
											fIncreaseSplash *= 2;
										}
										
										PackedSprite	box		= gameObject.GetComponent("PackedSprite") as PackedSprite;
										box.Hide(true);
										
										fCrashTimer			= Time.time;
										bStartedSplash		= true;
										
										if(BoxesGame.bEnableSounds==true)
										{
											auSplashClip.Play();
										}
									}
									
									// Time.time does not change within a frame and fCrashTimer is
									// reset on each step, so the splash grows at most once per
									// frame. With fBoxWidth 1 and a step of 10, the width goes 1,
									// 11, … 151 over 15 steps, and the object is destroyed on the
									// next step.
									if(fCrashTimer+fCrashTimeValue<Time.time)
									{
										if(rectSplash.width<150*fBoxWidth)
										{
											rectSplash.width		+= fIncreaseSplash;
											rectSplash.height		+= fIncreaseSplash;
											// Moving the corner back by half the growth keeps the
											// splash centred on the box.
											rectSplash.x			-= fIncreaseSplash/2;
											rectSplash.y			-= fIncreaseSplash/2;
											
											fCrashTimer				= Time.time;
										}
										else
										{
											Destroy(gameObject);
										}	
									}
									
									GUI.DrawTexture(rectSplash, tSplash);
								}
							}
							#endregion	
}
