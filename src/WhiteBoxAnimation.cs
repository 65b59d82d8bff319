/*
 * Picks and plays clips on a packed sprite from the WhiteBox flags and BoxesGame state, keeps the
 * sprite sized to WhiteBox.fWidth and fHeight, and shows and spins a shield object. Update does
 * nothing until bEnableAnimations is set, which WhiteBoxControl.EnableWhiteBox does. Within
 * Update, the countdown reset, the game-over cry and the sizing run first, and only then does a
 * game-over check skip the state switching. The private Is...Animation flags remember which
 * state's clip has already started, so a state that stays on is not restarted each frame.
 */
using UnityEngine;

public class WhiteBoxAnimation : MonoBehaviour
{
    /// <summary>
    /// Sprite whose clips are switched here; its width and height are overwritten every frame after
    /// the reset and cry checks.
    /// </summary>
    public PackedSprite PS_Animation;
    public GameObject goShield;

    /// <summary>
    /// Each of these flags is set when its state's clip starts and cleared when the state ends, so
    /// the clip starts once per entry.
    /// </summary>
    private bool IsInvincibleAnimation = false;
    private bool IsCloseAnimation = false;
    private bool IsCryAnimation = false;
    private bool IsSlowMotionAnimatin = false;

    private float fRatio;
    /// <summary>
    /// Time Normal was last restarted; Normal replays every 2.5 s when no other state is active,
    /// and zero makes the next check pass at once.
    /// </summary>
    private float fNormalAnimTimer;
    private float fNormalAnimTimeValue = 2.5f;
    /// <summary>
    /// Start time of the Dead clip; 1.5 s after it the sprite is hidden.
    /// </summary>
    private float fCryAnimTimer;
    private float fCryAnimTimeValue = 1.5f;
    private float fShieldRotationTimer;
    private float fShieldRotationTimeValue = 0.1f;

    public bool bEnableAnimations = false;

    /// <summary>
    /// Latch set once the countdown reset has run and cleared when the countdown ends, so the reset
    /// happens once per countdown.
    /// </summary>
    public bool bResetAnimations = false;

    // Use this for initialization
    void Start()
    {
        // Width-to-height ratio for the cry growth: a width of 4.67 gives a height of about 3.11.
        fRatio = 1.5f;

        // Stays hidden until the countdown reset shows it.
        PS_Animation.Hide(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (!bEnableAnimations)
            return;

        PS_Animation.CalcSize();

        if (!bResetAnimations && BoxesGame.bReverseCounter)
        {
            transform.position = new Vector3(20, 0, 0);
            IsInvincibleAnimation = false;
            IsCloseAnimation = false;
            IsCryAnimation = false;
            IsSlowMotionAnimatin = false;

            PS_Animation.Hide(false);
            // Also applies the current WhiteBox size to the sprite before Normal starts.
            RestartAnimations();
            SetAnimationNormal();
            bResetAnimations = true;
        }
        else if (!BoxesGame.bReverseCounter)
        {
            bResetAnimations = false;
        }

        //// Play game over cry animation
        if (WhiteBox.bCryGameOver)
        {
            // The first game-over frame starts Dead and records the time; later frames grow the
            // sprite and eventually end the cry.
            if (!IsCryAnimation)
            {
                PS_Animation.PlayAnim(WhiteBox.ANIM_DEAD);
                IsCryAnimation = true;
                fCryAnimTimer = Time.time;
            }
            else
            {
                // Clearing bCryGameOver stops this block from running on later frames, and the
                // sprite stays hidden until the next countdown reset.
                if ((fCryAnimTimer + fCryAnimTimeValue) < Time.time)
                {
                    WhiteBox.bCryGameOver = false;
                    IsCryAnimation = false;
                    PS_Animation.Hide(true);
                }

                // Mathf.SmoothStep clamps t to 0..1, so at 60 fps t is about 0.17 per frame, and
                // below 10 fps width jumps straight to 4.67; height follows through fRatio.
                WhiteBox.fWidth = Mathf.SmoothStep(WhiteBox.fWidth, 4.67f, Time.deltaTime * 10);
                WhiteBox.fHeight = WhiteBox.fWidth / fRatio;

                PS_Animation.width = WhiteBox.fWidth;
                PS_Animation.height = WhiteBox.fHeight;
            }


        }

        // Invincibility uses a fixed sprite size instead of the growing one; with a guard, the
        // shield scale is a fifth of the height, so height 2 gives 0.4.
        if (WhiteBox.bInvincible)
        {
            PS_Animation.width = 4.67f;
            PS_Animation.height = 3.04f;
            goShield.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

        }
        else
        {
            PS_Animation.width = WhiteBox.fWidth;
            PS_Animation.height = WhiteBox.fHeight;

            if (WhiteBox.bHasGuard)
            {
                goShield.transform.localScale = new Vector3(WhiteBox.fHeight / 5, WhiteBox.fHeight / 5, WhiteBox.fHeight / 5);
            }
        }

        // After game over only the cry and sizing above run; no state clips are switched.
        if (BoxesGame.bGameOver)
            return;


        // Slow motion reuses the invincible clip and starts it only on entry; it is skipped while
        // invincible, since that clip is already playing.
        if (!IsSlowMotionAnimatin && WhiteBox.bSlowMotion && !WhiteBox.bInvincible )
        {
            IsSlowMotionAnimatin = true;
            SetAnimationSlowMotion();
        }
        else if (!WhiteBox.bSlowMotion && IsSlowMotionAnimatin == true)
        {
            IsSlowMotionAnimatin = false;
        }


        //// For invinsible
        if (WhiteBox.bInvincible && !IsInvincibleAnimation)
        {
            IsInvincibleAnimation = true;
            SetAnimationInvincible();
        }
        else if (!WhiteBox.bInvincible && IsInvincibleAnimation == true)
        {
            IsInvincibleAnimation = false;
            SetAnimationNormal();
        }

        //// For happy
        if (!WhiteBox.bInvincible && WhiteBox.bHappy && !WhiteBox.bClose && !WhiteBox.bSlowMotion)
        {
            WhiteBox.bHappy = false;
            SetAnimationHappy();
        }



        //// For close statue
        if (!WhiteBox.bInvincible && WhiteBox.bClose && !IsCloseAnimation && !BoxesGame.bEnableSlowMotion)
        {
            IsCloseAnimation = true;
            SetAnimationClose();
        }
        else if (!WhiteBox.bClose && IsCloseAnimation == true)
        {
            IsCloseAnimation = false;
            fNormalAnimTimer = 0;
        }


        // Normal is replayed every fNormalAnimTimeValue seconds only while no invincible, happy,
        // close or slow-motion state is active.
        if ((fNormalAnimTimer + fNormalAnimTimeValue) < Time.time && !WhiteBox.bInvincible && !WhiteBox.bHappy && !WhiteBox.bClose && !WhiteBox.bSlowMotion)
        {
            fNormalAnimTimer = Time.time;
            SetAnimationNormal();
        }
    }

    /// <summary>
    /// Clears the one-shot flags so the next Update restarts whatever state is active, and resyncs
    /// the sprite size.
    /// </summary>
    public void RestartAnimations()
    {
        IsInvincibleAnimation = false;
        IsCloseAnimation = false;
        IsCryAnimation = false;
        IsSlowMotionAnimatin = false;

        PS_Animation.width = WhiteBox.fWidth;
        PS_Animation.height = WhiteBox.fHeight;
    }

    public void SetAnimationNormal()
    {
        PS_Animation.StopAnim();
        PS_Animation.PlayAnim(WhiteBox.ANIM_NORMAL);
    }

    void SetAnimationInvincible()
    {
        PS_Animation.StopAnim();
        PS_Animation.PlayAnim(WhiteBox.ANIM_INVINCIBLE);
    }

    void SetAnimationHappy()
    {
        PS_Animation.StopAnim();
        PS_Animation.PlayAnim(WhiteBox.ANIM_HAPPY);
    }

    void SetAnimationClose()
    {
        PS_Animation.StopAnim();
        PS_Animation.PlayAnim(WhiteBox.ANIM_CLOSE);
    }
    /// <summary>
    /// Slow motion shows the same clip as invincibility.
    /// </summary>
    void SetAnimationSlowMotion()
    {
        PS_Animation.StopAnim();
        PS_Animation.PlayAnim(WhiteBox.ANIM_INVINCIBLE);
    }
    /// <summary>
    /// Visibility and rotation of the shield are handled here, not in Update, so the shield also
    /// hides while paused; the rotation is timed with Time.time, one 15 degree step per 0.1 seconds.
    /// </summary>
    void OnGUI()
    {
        // Pause or game over hides the shield even while a guard is held.
        if (BoxesGame.bGamePause || BoxesGame.bGameOver)
        {
            if (goShield.active == true)
            {
                goShield.active = false;
            }
        }

        else if (WhiteBox.bHasGuard && !WhiteBox.bInvincible)
        {
            if (goShield.active == false)
            {
                // Restarting the timer on show delays the first turn by 0.1 s; at 15 degrees a
                // step, a full turn takes 24 steps, about 2.4 s.
                fShieldRotationTimer = Time.time;
                goShield.active = true;
            }

            if ((fShieldRotationTimer + fShieldRotationTimeValue) < Time.time)
            {
                goShield.transform.Rotate(Vector3.up, 15.0f);
                fShieldRotationTimer = Time.time;
            }
           

        }
        else
        {
            // With no guard, or while invincible, the shield is hidden.
            if (goShield.active == true)
            {
                goShield.active = false;
            }
        }
    }

    /// <summary>
    /// Runs when this component or its object is disabled, for example when EnableWhiteBox is set
    /// to false.
    /// </summary>
    void OnDisable()
    {
        goShield.active = false;
    }
}
