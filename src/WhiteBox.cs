/*
 * Global state shared by WhiteBoxControl and WhiteBoxAnimation: collisions set the status flags,
 * the per-frame code reads them, the control script rewrites the size every frame, and the clip
 * names are passed to PlayAnim.
 */
using UnityEngine;

public static class WhiteBox
{
    public static bool bInvincible = false;
    public static bool bHasGuard = false;
    public static bool bHappy = false;
    public static bool bClose = false;

    public static bool bCryGameOver= false;
    public static bool bSlowMotion = false;

    public static float fIncreaseRatio = 0;

    /// <summary>
    /// Current sprite size in world units; the animation script copies it onto the sprite whenever
    /// the box is not invincible.
    /// </summary>
    public static float fWidth = 1.2f;
    public static float fHeight = 1.0f;

    public static float fWidthInvincible = 2;
    public static float fHeightInvincible = 1.4f;

    public static bool bNormal = true;

    public const string ANIM_NORMAL = "Normal";
    public const string ANIM_INVINCIBLE = "Invincible";
    public const string ANIM_HAPPY = "Happy";
    public const string ANIM_DEAD = "Dead";
    public const string ANIM_CLOSE = "Close";

}
