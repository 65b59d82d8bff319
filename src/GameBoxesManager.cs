/*
 * Spawns the coloured boxes and picks where and how fast each one enters. Start turns screen
 * fractions into world-space corners and publishes the screen edges to BoxesGame. GenerateGameBox
 * calls GetBoxSize, then GetBoxPosition, then GetBoxSpeed, and that order matters: the size sets
 * the margins for the position, and the side chosen there, stored in EN_boxPosition, sets the
 * direction of the speed. Size and speed each keep the last value they chose, so successive boxes
 * drift within a band rather than jumping. New boxes go into BoxesGame.alBoxes, which
 * DeleteGameBox, DeleteAllGameBox and SlowMotionMode later walk.
 */
using UnityEngine;
using System;

public class GameBoxesManager : MonoBehaviour
{
	private int		iTotalBox;
	
	public	Camera 	CamForSprite;
	
	public 	GameObject 	goBlackBoxPrefab;
	public 	GameObject 	goBlueBoxPrefab;
	public	GameObject 	goYellowBoxPrefab;
	public 	GameObject 	goRedBoxPrefab;
	public  GameObject 	goGreenBoxPrefab;
	
	/// <summary>
	/// Base width and height of the smallest box; GetBoxSize scales these by 1.0 to 1.4.
	/// </summary>
	public	float 	fWidthGameBoxRatio;
	public 	float 	fHeightGameBoxRatio;
	
	/// <summary>
	/// Per-type counters used to build unique object names such as "RedBox3"; GameManager sets them
	/// back to zero on restart.
	/// </summary>
	public 	int 	iBlackBoxCount;
	public 	int 	iBlueBoxCount;
	public 	int 	iYellowBoxCount;
	public 	int 	iRedBoxCount;
	public 	int 	iGreenBoxCount;
	
	public	float	fMinGameBoxSpeed;
	public 	float 	fMaxGameBoxSpeed;
		
	/// <summary>
	/// World-space corners filled in Start and read by GameBox to place its removal line.
	/// </summary>
	public	Vector2	v2LeftTopCorner;
	public 	Vector2	v2LeftBottomCorner;
	public 	Vector2	v2RightTopCorner;
	public 	Vector2	v2RightBottomCorner;
	
	/// <summary>
	/// The last speed and size chosen; each new roll is taken around these values, and GameManager
	/// restores them on restart.
	/// </summary>
	public 	float	fLastVelocity		= 150f;
	public	int		iLastRandBoxSize	= 2;
	
	/// <summary>
	/// Side chosen by the latest GetBoxPosition call; GetBoxSpeed reads it and GenerateGameBox
	/// copies it onto the box.
	/// </summary>
	private BoxPosition	EN_boxPosition;
	/// <summary>
	/// Starts at 0, so the very first box can never enter from the left.
	/// </summary>
	private int			iLastPosition;
	
	public enum BoxPosition
	{
		EN_Left,
		EN_Right,
		EN_Top,
		EN_Bottom					
	}
	
	public enum BoxSize
	{
		EN_Size_0,
		EN_Size_1,
		EN_Size_2,
		EN_Size_3,
		EN_Size_4
	}
	
	public enum BoxType
	{
		EN_Black,
		EN_Red,
		EN_Yellow,
		EN_Green,
		EN_Blue		
	}	
	
	void Start () 
	{
		// The depth of 10 sets the world plane the corners land on. The left-top corner is taken
		// at 5% of screen width and 98% of height, the left-bottom at x 0, and both bottom corners
		// at 5% of height, so the four corners do not form an exact rectangle.
		Vector3		temp = CamForSprite.ScreenToWorldPoint(new Vector3(Screen.width * 0.05f	,Screen.height * 0.98f,	10));
		v2LeftTopCorner		= new Vector2(temp.x, temp.y);
		
		temp = CamForSprite.ScreenToWorldPoint(new Vector3(0,Screen.height * 0.05f,10));
		v2LeftBottomCorner	= new Vector2(temp.x, temp.y);
		
		temp = CamForSprite.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height,	10));
		v2RightTopCorner	= new Vector2(temp.x, temp.y);
		
		temp = CamForSprite.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height * 0.05f,	10));
		v2RightBottomCorner	= new Vector2(temp.x, temp.y);
		
		BoxesGame.fLeftSideOfScreenToWorld		= v2LeftTopCorner.x;
		BoxesGame.fRightSideOfScreenToWorld		= v2RightTopCorner.x;
		BoxesGame.fTopSideOfScreenToWorld		= v2LeftTopCorner.y;
		BoxesGame.fBottomSideOfScreenToWorld	= v2RightBottomCorner.y;
	}
	
	/// <summary>
	/// Builds one box of the given type: rolls its size, side and speed, instantiates the matching
	/// prefab, names it, copies the rolled values onto its GameBox component, then pushes it with
	/// its speed as a force.
	/// </summary>
	public void GenerateGameBox(BoxType EN_BoxType)
	{
		// These starting values are always replaced, because GetBoxSize assigns a size in each
		// case it can roll.
		float fBoxWidth = 0.8f *	1;
		float fBoxHeight = 0.8f *	1;
		
		BoxSize 	EN_BoxSize	= GetBoxSize(ref fBoxWidth, ref fBoxHeight);
		
		Vector3		v3SetPos	= GetBoxPosition(fBoxWidth, fBoxHeight);
		Vector3     v3SetSpeed	= GetBoxSpeed();
		
		string		sBoxName	= string.Empty;
		int			iBoxId		= 0;
				
		GameObject goGameBoxPrefab	= null;
		
		if(EN_BoxType==BoxType.EN_Black)
		{
			goGameBoxPrefab	= goBlackBoxPrefab;
			sBoxName	= "BlackBox"+iBlackBoxCount;
			iBoxId 		= iBlackBoxCount;
			iBlackBoxCount++;
			
			// The score rises by 3 when a black box spawns, not when it is dodged.
			BoxesGame.iTotalScores += 3;
		}
		else if(EN_BoxType==BoxType.EN_Blue)
		{
			goGameBoxPrefab	= goBlueBoxPrefab;
			sBoxName	= "BlueBox"+iBlueBoxCount;
			iBoxId 		= iBlueBoxCount;
			iBlueBoxCount++;
		}
		else if(EN_BoxType==BoxType.EN_Green)
		{
			goGameBoxPrefab	= goGreenBoxPrefab;
			sBoxName	= "GreenBox"+iGreenBoxCount;
			iBoxId 		= iGreenBoxCount;
			iGreenBoxCount++;
		}
		else if(EN_BoxType==BoxType.EN_Red)
		{
			goGameBoxPrefab	= goRedBoxPrefab;
			sBoxName	= "RedBox"+iRedBoxCount;
			iBoxId 		= iRedBoxCount;
			iRedBoxCount++;
		}
		else if(EN_BoxType==BoxType.EN_Yellow)
		{
			goGameBoxPrefab	= goYellowBoxPrefab;
			sBoxName	= "YellowBox"+iYellowBoxCount;
			iBoxId 		= iYellowBoxCount;
			iYellowBoxCount++;
		}
		
		GameObject	gameBoxObject	= Instantiate(goGameBoxPrefab, v3SetPos, Quaternion.identity) as	GameObject;
		// The object is added to the shared list before its components are checked.
		BoxesGame.alBoxes.Add(gameBoxObject);
						
		if(gameBoxObject!=null)
		{
			gameBoxObject.name	= sBoxName;
			
			GameBox			gameBox		= gameBoxObject.GetComponent(typeof(GameBox)) 		as GameBox;
			PackedSprite	boxSprite	= gameBoxObject.GetComponent(typeof(PackedSprite)) 	as PackedSprite;
			
			if(boxSprite!=null)
			{
				boxSprite.width			= fBoxWidth;
				boxSprite.height		= fBoxHeight;
			}
			else
			{
				Destroy(gameBoxObject);
				return;
			}
			
			if(gameBox!=null)
			{
				gameBox.EN_BoxType		= EN_BoxType;
				gameBox.EN_BoxPosition	= EN_boxPosition;
				gameBox.fBoxWidth		= fBoxWidth;
				gameBox.fBoxHeight		= fBoxHeight;
				gameBox.v3Speed			= v3SetSpeed;
				gameBox.sBoxName		= sBoxName;
				gameBox.EN_Size			= EN_BoxSize;
			}
			else
			{
				Destroy(gameBoxObject);
				return;
			}
			
			// Gives the box its initial push; GameBox later adds and removes force relative to the
			// same v3Speed for slow motion.
			gameBoxObject.rigidbody.AddForce(v3SetSpeed);
		}
	}
	
	/// <summary>
	/// Picks a side other than the last one, rolls a point along that edge inside a one-box margin,
	/// snaps it to a lane line, clamps it back inside the margin, and records the side in
	/// EN_boxPosition.
	/// </summary>
	private 	Vector3 	GetBoxPosition(float fBoxWidth,float fBoxHeight)
	{
		Vector3	v3SetPos		= new Vector3(0,0,0);
		int 	iSetPosition	= 0;
		
		do
		{
			// Range(0,4) returns 0 to 3 (the upper bound is excluded), and the loop rerolls until
			// the result differs from the previous side.
			iSetPosition	= UnityEngine.Random.Range(0,4);
			// random generate position of boxes
		}		
		while(iSetPosition==iLastPosition);
		
		iLastPosition	= iSetPosition;
		
		switch(iSetPosition)
 		{
			case 0:
				
				// The left edge is cut into five equal gaps: with corner y values of 5 and -5, the
				// step is 2 and the lane lines sit at 5, 3, 1, -1, -3 and -5.
				float fValueForOneBoxOrder
				= 	Mathf.Abs(	(v2LeftTopCorner.y - v2LeftBottomCorner.y)	/ 5);
				
				float fTempPositionLeft
				= UnityEngine.Random.Range	(	
												v2LeftTopCorner.y-fBoxHeight	, 
												v2LeftBottomCorner.y+fBoxHeight
											);
				
				// Walks the lane lines from the top down; at the first line the value lies above,
				// it takes either that line or the one above it, decided by the midpoint between
				// them.
				for(int i=0; i<6; i++)
				{
					if((fTempPositionLeft>v2LeftTopCorner.y-fValueForOneBoxOrder*i))
					{
						if(fTempPositionLeft>(v2LeftTopCorner.y
													-fValueForOneBoxOrder*i+(v2LeftTopCorner.y
																			-fValueForOneBoxOrder*(i-1)))/2)
						{
							fTempPositionLeft	= (v2LeftTopCorner.y-fValueForOneBoxOrder*i);
						}
						else
						{
							fTempPositionLeft	= (v2LeftTopCorner.y-fValueForOneBoxOrder*(i-1));
						}
						break;
					}
				}		
				// Snapping can land on the top or bottom line, which lie inside the margin, so the
				// clamp pulls the box back a full box height from the edge.
				fTempPositionLeft = Mathf.Clamp(fTempPositionLeft,
													v2LeftBottomCorner.y+fBoxHeight,
													v2LeftTopCorner.y-fBoxHeight);
				
				v3SetPos.x	= v2LeftTopCorner.x;
				v3SetPos.y 	= fTempPositionLeft;
				
				EN_boxPosition	= BoxPosition.EN_Left;
				
				break;
			case 1:
				
				// The top edge is cut into ten gaps, giving eleven lane lines counted leftward
				// from the right-top corner.
				float fValueForOneBoxOrder2
				=
				Mathf.Abs	(
									(v2LeftTopCorner.x - v2RightTopCorner.x)	/ 10
							);
				
				float fTempPositionTop
				= UnityEngine.Random.Range
				(
					v2LeftTopCorner.x+fBoxWidth	,
					v2RightTopCorner.x-fBoxWidth
				);
				
				for(int i=0; i<11; i++)
				{
					if((fTempPositionTop>v2RightTopCorner.x-fValueForOneBoxOrder2*i))
					{
						if(fTempPositionTop>(v2RightTopCorner.x-fValueForOneBoxOrder2*i
											+(v2RightTopCorner.x
											-fValueForOneBoxOrder2*(i-1)))/2)
						{
							fTempPositionTop = v2RightTopCorner.x-fValueForOneBoxOrder2*(i);
						}
						else
						{
							fTempPositionTop = v2RightTopCorner.x-fValueForOneBoxOrder2*(i-1);
						}
						break;
					}
				}				
				fTempPositionTop = Mathf.Clamp(fTempPositionTop,
													v2LeftTopCorner.x+fBoxWidth, 
													v2RightTopCorner.x-fBoxWidth);	
				
				v3SetPos.x = fTempPositionTop;
				// Top boxes start at the height of the left-top corner, which is 98% of screen
				// height.
				v3SetPos.y = v2LeftTopCorner.y;
				
				EN_boxPosition = BoxPosition.EN_Top;
				
				break;
			case 2:
				
				float fValueForOneBoxOrder3
				=
				Mathf.Abs	(
									(v2RightTopCorner.y - v2RightBottomCorner.y)	/ 5
							);
				
				float fTempPositionRight
				= UnityEngine.Random.Range
				(
					v2RightTopCorner.y-fBoxHeight	,
					v2RightBottomCorner.y+fBoxHeight
				);
				
				for(int i=0; i<6; i++)
				{
					if((fTempPositionRight>v2RightTopCorner.y-fValueForOneBoxOrder3*i))
					{
						if(fTempPositionRight>(v2RightTopCorner.y
											-fValueForOneBoxOrder3*i
												+(v2RightTopCorner.y-fValueForOneBoxOrder3	*	(i-1)))/2)
						{
							fTempPositionRight	= (v2RightTopCorner.y-fValueForOneBoxOrder3*i);
						}
						else
						{
							fTempPositionRight	= (v2RightTopCorner.y-fValueForOneBoxOrder3*(i-1));
						}
						break;
					}
				}		
				// The right side rolls and snaps against the right corners but clamps against the
				// left corners' y range.
				fTempPositionRight = Mathf.Clamp(fTempPositionRight,v2LeftBottomCorner.y+fBoxHeight, v2LeftTopCorner.y-fBoxHeight);
				
				v3SetPos.x = v2RightTopCorner.x;
				v3SetPos.y = fTempPositionRight;
				
				EN_boxPosition	= BoxPosition.EN_Right;
				
				break;
			case 3:
				
				float fValueForOneBoxOrder4 
				= 
				Mathf.Abs	(
									(v2LeftBottomCorner.x - v2RightBottomCorner.x)	/ 10
							);
				
				float fTempPositionBottom
				= UnityEngine.Random.Range
				(
					v2LeftBottomCorner.x+fBoxWidth	,
					v2RightBottomCorner.x-fBoxWidth
				);
				
				for(int i=0; i<11; i++)
				{
					if((fTempPositionBottom>v2RightBottomCorner.x-fValueForOneBoxOrder4*i))
					{
						if(fTempPositionBottom>(v2RightBottomCorner.x-fValueForOneBoxOrder4*i+(v2RightBottomCorner.x-fValueForOneBoxOrder4*(i-1)))/2)
						{
							fTempPositionBottom	= (v2RightBottomCorner.x-fValueForOneBoxOrder4*i);
						}
						else
						{
							fTempPositionBottom	= (v2RightBottomCorner.x-fValueForOneBoxOrder4*(i-1));
						}
						break;
					}
				}		
				// The bottom edge uses the same ten-gap lanes as the top, counted leftward from
				// the right-bottom corner.
				fTempPositionBottom = Mathf.Clamp(fTempPositionBottom,v2LeftBottomCorner.x+fBoxWidth, v2RightBottomCorner.x-fBoxWidth);
				
				v3SetPos.x 	= fTempPositionBottom;
				v3SetPos.y 	= v2LeftBottomCorner.y;	
				
				EN_boxPosition	= BoxPosition.EN_Bottom;
				
				break;		
		}
		
		return v3SetPos;
	}
	
	/// <summary>
	/// Rolls a speed between 0.6 and 1.8 times the last one, with both bounds clamped to the
	/// configured range, and stores the result as the next base. For example, with a last speed of
	/// 150 and a range of 100 to 300, the bounds become 100 (90 raised) and 270.
	/// </summary>
	private Vector3 		GetBoxSpeed()
	{
		Vector3 v3SetSpeed 	= new Vector3(0,0,0);
		
		float fMinSpeed		= fLastVelocity*0.6f;
		float fMaxSpeed		= fLastVelocity*1.8f;
		
		fMinSpeed			= Mathf.Clamp(fMinSpeed, fMinGameBoxSpeed, fMaxGameBoxSpeed);
		fMaxSpeed			= Mathf.Clamp(fMaxSpeed, fMinGameBoxSpeed, fMaxGameBoxSpeed);
		
		fLastVelocity		= UnityEngine.Random.Range(fMinSpeed, fMaxSpeed);

		// The speed points away from the entry side, so each box crosses the screen toward the
		// opposite edge.
		if(EN_boxPosition==BoxPosition.EN_Left)
		{
			v3SetSpeed.x	= +fLastVelocity;
		}
		else if(EN_boxPosition==BoxPosition.EN_Right)
		{
			v3SetSpeed.x	= -fLastVelocity;
		}
		else if(EN_boxPosition==BoxPosition.EN_Top)
		{
			v3SetSpeed.y	= -fLastVelocity;
		}
		else if(EN_boxPosition==BoxPosition.EN_Bottom)
		{
			v3SetSpeed.y	= +fLastVelocity;
		}
		
		return v3SetSpeed;
	}
	
	/// <summary>
	/// Removes list entries whose object name matches; it does not destroy the object, since
	/// GameBox destroys itself right after calling this.
	/// </summary>
	public void DeleteGameBox(string	sGameBoxName)
	{
		for(int i=0; i<BoxesGame.alBoxes.Count; i++)
		{
			GameObject		goCurrentObject		= BoxesGame.alBoxes[i] as GameObject;
			if(goCurrentObject.name==sGameBoxName)
			{
				BoxesGame.alBoxes.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// Destroys every listed box, then empties the list; a null list is left untouched.
	/// </summary>
	public void DeleteAllGameBox()
	{
		if(BoxesGame.alBoxes==null)
		{
			return;
		}
		
		for(int i=0; i<BoxesGame.alBoxes.Count; i++)
		{
			GameObject		goCurrentObject		= BoxesGame.alBoxes[i] as GameObject;
			Destroy(goCurrentObject);
		}
		
		BoxesGame.alBoxes.Clear();
	}	
	
	/// <summary>
	/// Rolls the next size within two steps of the last one. With a last value of 2, the bounds are
	/// 0→1 and 4, so Range returns 1 to 3; with 5, they are 3 and 7→6, giving 3 to 5. The result
	/// always falls in 1 to 5, the cases handled below.
	/// </summary>
	private BoxSize GetBoxSize(ref	float	fCurrBoxWidth	,	ref 	float 	fCurrBoxHeight)
	{
		int	iMinSizeValue	= iLastRandBoxSize-2;
		int	iMaxSizeValue	= iLastRandBoxSize+2;

		iMinSizeValue		= Mathf.Clamp(iMinSizeValue, 1, 4);
		iMaxSizeValue		= Mathf.Clamp(iMaxSizeValue, 3, 6);
		iLastRandBoxSize	= UnityEngine.Random.Range(iMinSizeValue, iMaxSizeValue);
		
		BoxSize	EN_BoxSize	= BoxSize.EN_Size_0;
		
		switch(iLastRandBoxSize)
		{
			case 1:
				fCurrBoxWidth	= fWidthGameBoxRatio;
				fCurrBoxHeight	= fHeightGameBoxRatio;
				EN_BoxSize		= BoxSize.EN_Size_0;
				break;
			case 2:
				fCurrBoxWidth	= 1.1f*fWidthGameBoxRatio;
				fCurrBoxHeight	= 1.1f*fHeightGameBoxRatio;
				EN_BoxSize		= BoxSize.EN_Size_1;
				break;
			case 3:
				fCurrBoxWidth	= 1.2f*fWidthGameBoxRatio;
				fCurrBoxHeight	= 1.2f*fHeightGameBoxRatio;
				EN_BoxSize		= BoxSize.EN_Size_2;
				break;
			case 4:
				fCurrBoxWidth	= 1.3f*fWidthGameBoxRatio;
				fCurrBoxHeight	= 1.3f*fHeightGameBoxRatio;
				EN_BoxSize		= BoxSize.EN_Size_3;
				break;
			case 5:
				fCurrBoxWidth	= 1.4f*fWidthGameBoxRatio;
				fCurrBoxHeight	= 1.4f*fHeightGameBoxRatio;
				EN_BoxSize		= BoxSize.EN_Size_4;
				break;
		}
		
		return EN_BoxSize;
	}
	
	/// <summary>
	/// Only sets the flag on each box; each GameBox applies or undoes the force change in its own
	/// next Update. Destroyed entries compare equal to null under Unity's equality operator and are
	/// skipped.
	/// </summary>
	public void SlowMotionMode(bool bEnableSlowMotion)
	{
		for(int i=0; i<BoxesGame.alBoxes.Count; i++)
		{
			GameObject	goCurrGameBox		=	BoxesGame.alBoxes[i] as GameObject;
			if(goCurrGameBox!=null)
			{	
				GameBox		currGameBox		=	goCurrGameBox.GetComponent(typeof(GameBox)) as GameBox;
				currGameBox.bEnableSlowMotion	= bEnableSlowMotion;
			}
		}
	}	
}
