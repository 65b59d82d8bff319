/*
 * Drives the player's box: it moves the box with touch or mouse input, grows it over time, runs
 * the slow-motion meter and close scoring, and applies collisions with colored boxes to the shared
 * BoxesGame and WhiteBox state. Update does nothing while disabled, paused, over or counting down.
 * Otherwise it eases the size every frame, runs input, slow motion and close scoring at most once
 * per 0.01 s, then clamps the position to the screen bounds. OnTriggerEnter sets the flags that
 * WhiteBoxAnimation reads to pick clips. EnableWhiteBox keeps this script's flag, the animation
 * script and the object's active state in step.
 */
using UnityEngine;

public class WhiteBoxControl : MonoBehaviour
{
    public CollisionDetect collisionDetect;
    public GameBoxesManager gameBoxesManager;
    public GameManager gameManager;

    public PackedSprite PS_WhiteBox;
    public InGame GameGUI;
    public BoxCollider whiteBoxCollider;
    public Camera Cam;
    public LayerMask lmLayerMask;

    /// <summary>
    /// Used as t = speed / 100 in SmoothStep, so a speed of 1 gives t = 0.01 per frame.
    /// </summary>
    public float fGrowingNormalSpeed;
    public float fGrowingLowSpeed;
    public bool bEnableMouseControl = false;

    /// <summary>
    /// Time of the last red box; for 3 s after it, growth uses the low speed.
    /// </summary>
    private float fGrowingTimer;
    private float fGrowingTimeValue = 3.0f;
    /// <summary>
    /// The meter drains 0.01 per 0.1 s, so a full 1.0 lasts at least about 10 s.
    /// </summary>
    private float fSlowMotionTimer;
    private float fSlowMotionTimeValue = 0.1f;

    private float fRatio;
    private bool bEnableWhiteBox = false;

    private float fLastPauseTimeForInvincible = 0.0f;

    private bool bPressedPauseButton = false;

    /// <summary>
    /// Last time input, slow motion and close scoring ran.
    /// </summary>
    private float fUpdateTimer;
    private float fUpdateTimeValue = 0.01f;

    public AudioSource auShieldOn;
    public AudioSource auShieldOff;

    private Vector2 v2LastPos = new Vector2();

    //////////////////////////////////////////////////////////////////////////
    // For Slow SlowMotion
    private bool bSlowButtonBreakEnable = false;

    //////////////////////////////////////////////////////////////////////////
    // For Close Animation
    private float fCloseScoreTimer = 0f;
    /// <summary>
    /// The close bonus of 2 is granted at most every 0.5 s, about 4 points per second.
    /// </summary>
    private float fCloseScoreTimeValue = 0.5f;

    // Use this for initialization
    void Start()
    {
        // Width per unit of height: height 4 gives a width of about 6.14.
        fRatio = 1.53618430233f;

        if (!bEnableWhiteBox)
        {
            // Going through the setter deactivates the object and turns off animations together.
            EnableWhiteBox = false;
        }
    }

    public bool EnableWhiteBox
    {
        get
        {
            return bEnableWhiteBox;
        }
        set
        {

            // Deactivating the object also disables WhiteBoxAnimation, whose OnDisable hides the
            // shield.
            bEnableWhiteBox = value;
            gameObject.GetComponent<WhiteBoxAnimation>().bEnableAnimations = value;
            gameObject.active = value;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Growth and everything below run only during active play.
        if (!bEnableWhiteBox || BoxesGame.bGamePause || BoxesGame.bGameOver || BoxesGame.bReverseCounter)
            return;

        CheckIncreaseBoxScale();

        if (!bEnableWhiteBox || BoxesGame.bGameOver || BoxesGame.bReverseCounter)
            return;

        // Throttle: at 60 fps each frame passes, but faster frame rates skip some frames.
        if ((fUpdateTimer + fUpdateTimeValue) < Time.time)
        {
            fUpdateTimer = Time.time;
            CheckControllerWhiteBox();
            CheckSlowMotionButton();
            CheckCloseStatus();
        }
       
        Vector3 fixedPos = this.transform.position;
        // Clamped every frame after movement to the screen edges that BoxesGame gives in world
        // units.
        fixedPos.x = Mathf.Clamp(fixedPos.x, BoxesGame.fLeftSideOfScreenToWorld, BoxesGame.fRightSideOfScreenToWorld);
        fixedPos.y = Mathf.Clamp(fixedPos.y, BoxesGame.fBottomSideOfScreenToWorld, BoxesGame.fTopSideOfScreenToWorld);

        this.transform.position = fixedPos;
        
    }

    void FixedUpdate()
    {
        
    }

   

    void CheckControllerWhiteBox()
    {
        // Because Update returns when paused or over, this call always takes the touch branch.
        if (!BoxesGame.bGamePause && !BoxesGame.bGameOver)
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                }
            }

            // Every moving touch adds its own delta, scaled by 0.1: a delta of (3,4), with
            // sqrMagnitude 25, moves the box by (0.3,0.4), while (1,0), with sqrMagnitude 1, does
            // not pass the 1.2 threshold.
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Moved)
                {

                    Vector2 touchDeltaPosition = touch.deltaPosition;
                    Debug.Log(" touchDeltaPosition Magnitude : " + touchDeltaPosition.sqrMagnitude + "   " + touchDeltaPosition.x + "," + touchDeltaPosition.y);
                    if (touchDeltaPosition.sqrMagnitude > 1.2f)
                        transform.Translate(touchDeltaPosition.x * 0.1f, touchDeltaPosition.y * 0.1f, 0);
                }
            }


        }
        else
        {
            
            // A click that hits an object on lmLayerMask makes the box follow the mouse.
            if (Input.GetMouseButtonDown(0))
            {
                GameObject obj = GetClickedGameObject();

                if (obj != null)
                {
                    bEnableMouseControl = true;
                }
            }

            if (bEnableMouseControl)
            {
                // The z of 15 is the distance from the camera at which ScreenToWorldPoint places
                // the cursor.
                Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 15);

                Vector3 newPos = Cam.ScreenToWorldPoint(mousePos);
                gameObject.transform.position = newPos;
            }

          
        }

    }

    /// <summary>
    /// Returns the first object on lmLayerMask under the mouse, or null.
    /// </summary>
    GameObject GetClickedGameObject()
    {
        // Builds a ray from camera point of view to the mouse position
        Ray ray = Cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        // Casts the ray and get the first game object hit
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, lmLayerMask))
        {       
            return hit.transform.gameObject;
        }

        return null;
    }

    #region CheckSlowMotionButton
    /// <summary>
    /// While slow motion is enabled and the meter is above zero, this marks slow motion, drains the
    /// meter and calls SlowMotionMode(true) on every pass; bSlowButtonBreakEnable makes sure
    /// SlowMotionMode(false) is called once when it ends.
    /// </summary>
    void CheckSlowMotionButton()
    {

        if (BoxesGame.bEnableSlowMotion)
        {
            if (BoxesGame.fSlowMotionValue > 0.0f)
            {
                WhiteBox.bSlowMotion = true;
                bSlowButtonBreakEnable = true;
                if ((fSlowMotionTimer + fSlowMotionTimeValue) < Time.time)
                {
                    BoxesGame.fSlowMotionValue -= 0.01f;
                    fSlowMotionTimer = Time.time;
                }

                gameBoxesManager.SlowMotionMode(true);
            }
            else
            {
                WhiteBox.bSlowMotion = false;
                // The meter is reset to exactly zero, since stepping down by 0.01 can leave it
                // slightly negative.
                BoxesGame.fSlowMotionValue = 0;

            }
        }
        else
        {
            WhiteBox.bSlowMotion = false;
        }


        // Runs only on the first pass after slow motion ends.
        if (!WhiteBox.bSlowMotion && bSlowButtonBreakEnable)
        {
            bSlowButtonBreakEnable = false;
            WhiteBox.bSlowMotion = false;
            gameBoxesManager.SlowMotionMode(false);
        }
        


        
    }
    #endregion

    #region Increase box scale
    /// <summary>
    /// Height eases toward 4; with t = 0.01, SmoothStep's eased t is about 0.0003, so from height 1
    /// the first step adds about 0.0009.
    /// </summary>
    void CheckIncreaseBoxScale()
    {
        float fSpeedTemp = 0.0f;
        if ((fGrowingTimer + fGrowingTimeValue) > Time.time)
        {
            fSpeedTemp = fGrowingLowSpeed;
        }
        else
        {
            fSpeedTemp = fGrowingNormalSpeed;
        }

        WhiteBox.fHeight = Mathf.SmoothStep(WhiteBox.fHeight, 4, fSpeedTemp / 100);

        WhiteBox.fWidth = WhiteBox.fHeight * fRatio;

        // The collider uses the sprite's own current size, 75% of its width and its full height,
        // with a depth of 3.
        whiteBoxCollider.size = new Vector3(PS_WhiteBox.width * 0.75f, PS_WhiteBox.height, 3);
    }
    #endregion CheckIncreaseBoxScale

    /// <summary>
    /// Awards the close bonus while the close flag holds and the box is neither invincible, paused
    /// nor over.
    /// </summary>
    void CheckCloseStatus()
    {
        if (WhiteBox.bClose && !WhiteBox.bInvincible && !BoxesGame.bGameOver &&
            !BoxesGame.bGamePause && ((fCloseScoreTimer + fCloseScoreTimeValue) < Time.time))
        {
            BoxesGame.iTotalScores += 2;
            fCloseScoreTimer = Time.time;
        }
    }

    #region OnTriggerEnter
    void OnTriggerEnter(Collider col)
    {
        // Every GameBox hit is marked for destruction and removed from the manager; after game
        // over it is also destroyed at once, with no effects applied.
        if (col.tag == "GameBox")
        {
            GameBox gameBox = col.gameObject.GetComponent<GameBox>();
            gameBox.bStartDestroy = true;

            if (BoxesGame.bGameOver)
            {
                gameBoxesManager.DeleteGameBox(gameBox.sBoxName);
                Destroy(col.gameObject);
                return;
            }

            if (gameBox.EN_BoxType == GameBoxesManager.BoxType.EN_Black)
            {
                BoxesGame.bStayBlackBoxInDetectCollider = false ;
                // In Invincibility
                if (WhiteBox.bInvincible == true)
                {
                    // While invincible, a black box is destroyed for 10 points.
                    BoxesGame.iTotalScores += 10;
                    BoxesGame.iInvincibilityDestroyCount++;
                    BoxesGame.iDestroyedTotalBoxes++;
                }
                else if (WhiteBox.bHasGuard == true)
                {
                    // A guard absorbs one black box and is used up.
                    if (BoxesGame.bEnableSounds)
                    {
                        auShieldOff.Play();
                    }
                    WhiteBox.bHasGuard = false;
                }
                else if (WhiteBox.bHasGuard == false &&  WhiteBox.bInvincible == false)
                {
                    //finish the game
                    gameBoxesManager.DeleteAllGameBox();
                    // Without guard or invincibility the game ends: boxes are cleared,
                    // bCryGameOver starts the Dead clip, and the score is submitted to the
                    // leaderboard.
                    BoxesGame.bGameOver = true;
                    WhiteBox.bCryGameOver = true;
                
                    BoxesGame.openfeint.SubmitScore(BoxesGame.sLeaderboardID, BoxesGame.iTotalScores);
                }
            }
            // A blue box gives 50 points and starts invincibility unless already active.
            if (gameBox.EN_BoxType == GameBoxesManager.BoxType.EN_Blue)
            {
                BoxesGame.iTotalScores += 50;
                BoxesGame.iInvincibilityCount++;
                BoxesGame.iDestroyedTotalBoxes++;
                if (WhiteBox.bInvincible == false)
                {
                    WhiteBox.bNormal = false;
                    WhiteBox.bInvincible = true;
                }
            }
            if (gameBox.EN_BoxType == GameBoxesManager.BoxType.EN_Green)
            {
                // The shield-on sound plays only when the guard is newly gained; picking another
                // up while guarded adds nothing beyond the counters.
                if (WhiteBox.bHasGuard == false)
                {
                    if (BoxesGame.bEnableSounds)
                    {
                        auShieldOn.Play();
                    }
                }

                BoxesGame.iShieldCount++;
                BoxesGame.iDestroyedTotalBoxes++;
                WhiteBox.bHasGuard = true;
            }
            if (gameBox.EN_BoxType == GameBoxesManager.BoxType.EN_Red)
            {
                // A red box gives 100 points, slows growth for 3 s by restarting fGrowingTimer,
                // and requests the Happy clip.
                BoxesGame.iTotalScores += 100;
                BoxesGame.iDestroyedTotalBoxes++;
                fGrowingTimer = Time.time;
                WhiteBox.bHappy = true;
            }
            if (gameBox.EN_BoxType == GameBoxesManager.BoxType.EN_Yellow)
            {
                // The meter gains 0.1 only while below 1.0, so 0.95 becomes 1.05.
                if (BoxesGame.fSlowMotionValue < 1.0f)
                {
                    BoxesGame.fSlowMotionValue += 0.1f;
                }
                BoxesGame.iDestroyedTotalBoxes++;
            }

            // Removed from the manager after its effects are applied.
            gameBoxesManager.DeleteGameBox(gameBox.sBoxName);
        }
    }
    #endregion OnTriggerEnter
}
