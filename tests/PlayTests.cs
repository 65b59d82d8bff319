/*
 * Plays rounds of the game through Session, placing boxes directly with Session.Spawn and
 * Session.Hit instead of waiting for them, and reads the results from the static fields of
 * BoxesGame and WhiteBox, the white box's components, the screen dump and the EnginePlayer.Events
 * log. Each test starts with Session.ToMenu or Session.ToPlay. Box and white-box positions are set
 * directly on transforms, and the next "wait" lets the game react to them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using BoxType = GameBoxesManager.BoxType;

/// <summary>Jobs 8-17: a round of the game, played in the example's own Game level.</summary>
public class PlayTests
{
    /// <summary>
    /// The white box's sprite; its playingClip names the face shown, such as Happy, Close, Dead or
    /// Invincible.
    /// </summary>
    static PackedSprite Face { get { return Session.WhiteBoxObject.GetComponent<PackedSprite>(); } }

    [Fact]
    public void PlayCountsDownThenShowsTimeScoreAndBoxes()
    {
        Session.ToMenu();
        Session.Run("tap 500 160", "wait 1");
        Assert.True(Session.Shows("GET_READY_TEXT"));
        Assert.True(Session.Shows("REVERSE_COUNT_3"));
        Assert.False(Session.Shows("GUI_SCORE"));
        Session.Run("wait 5");
        Assert.False(BoxesGame.bReverseCounter);
        Assert.True(Session.Shows("GUI_TIMER"));
        Assert.True(Session.Shows("GUI_SCORE \"Score 3\""));
        Assert.True(Session.Shows("WhiteBox clip Normal"));
        Assert.True(Session.Shows("BlackBox0"));
    }

    [Fact]
    public void BoxThatLeavesTheScreenIsCountedAndRemoved()
    {
        Session.ToPlay();
        GameObject black = Session.Spawn(BoxType.EN_Black);
        GameObject red = Session.Spawn(BoxType.EN_Red);
        Session.Run("wait 0.05");
        // One short step is enough for a spawned box to be moving, which the next step relies on.
        Assert.True(black.rigidbody.velocity.x != 0 || black.rigidbody.velocity.y != 0);
        foreach (GameObject box in new[] { black, red })
            box.transform.position = box.transform.position + box.rigidbody.velocity * 10;
        Session.Run("wait 0.05");
        // Leaving the screen counts a black box as dodged and a red box as missed, and removes
        // both from alBoxes.
        Assert.Equal(1, BoxesGame.iBlackDodgeCount);
        Assert.Equal(1, BoxesGame.iMissedRedCount);
        Assert.Empty(BoxesGame.alBoxes);
        // The references are still held, so this relies on destroyed objects comparing equal to
        // null, as Unity objects do.
        Assert.True(black == null && red == null);
    }

    [Fact]
    public void DragSteersTheWhiteBoxAndKeepsItOnScreen()
    {
        Session.ToPlay();
        Session.Run("drag 500 400 50 -20");
        Vector3 position = Session.WhiteBoxObject.transform.position;
        // A drag of 50 pixels right and 20 up moves the white box to world (5, 2): 10 pixels per
        // unit, with screen y flipped against world y.
        Assert.Equal(5f, position.x, 2);
        Assert.Equal(2f, position.y, 2);
        Session.Run("drag 500 400 900 0");
        // A 900-pixel drag would go far past the edge, so x is clamped to the right screen bound.
        Assert.Equal(BoxesGame.fRightSideOfScreenToWorld, Session.WhiteBoxObject.transform.position.x, 3);
    }

    [Fact]
    public void WhiteBoxGrowsMoreSlowlyAfterARedBoxAndItsCollidersFollow()
    {
        Session.ToPlay();
        float start = WhiteBox.fHeight;
        Session.Run("wait 1");
        float normalGrowth = WhiteBox.fHeight - start;
        Session.Hit(BoxType.EN_Red);
        start = WhiteBox.fHeight;
        Session.Run("wait 1");
        Assert.True(normalGrowth > 0);
        // After a red hit, one second of growth must be under 70% of the growth before it.
        Assert.True(WhiteBox.fHeight - start < normalGrowth * 0.7f);
        BoxCollider collider = Session.WhiteBoxObject.GetComponent<BoxCollider>();
        // The collider is 0.75 of the sprite width and the close-call zone's y size is 1.8 of that
        // width, so both follow the growing box.
        Assert.Equal(Face.width * 0.75f, collider.size.x, 3);
        Assert.Equal(collider.size.x * 1.8f, GameObject.Find("CloseCallZone").GetComponent<BoxCollider>().size.y, 3);
        Session.Run("wait 60");
        // A minute later the height lies between 3 and 4 instead of growing on without bound.
        Assert.InRange(WhiteBox.fHeight, 3f, 4f);
    }

    [Fact]
    public void ColouredBoxesScoreChargeShieldAndSplash()
    {
        Session.ToPlay();
        int score = BoxesGame.iTotalScores;
        GameObject red = Session.Hit(BoxType.EN_Red);
        // A red hit adds 100 points and shows the happy face.
        Assert.Equal(score + 100, BoxesGame.iTotalScores);
        Assert.Equal("Happy", Face.playingClip);
        Session.Hit(BoxType.EN_Yellow);
        // A yellow hit sets the slow-motion charge to 0.3.
        Assert.Equal(0.3f, BoxesGame.fSlowMotionValue, 3);
        Session.Hit(BoxType.EN_Green);
        Assert.True(WhiteBox.bHasGuard);
        Assert.Contains("sound played: ShieldOn", EnginePlayer.Events);
        // With a shield, a black hit takes the shield away instead of ending the round.
        Session.Hit(BoxType.EN_Black);
        Assert.False(WhiteBox.bHasGuard);
        Assert.False(BoxesGame.bGameOver);
        Assert.Contains("sound played: ShieldOff", EnginePlayer.Events);
        // Hit boxes are removed after a delay, so the red box is only gone after half a second.
        Session.Run("wait 0.5");
        Assert.True(red == null);
        Assert.Contains("sound played: pop", string.Join("\n", EnginePlayer.Events));
        Assert.Equal(3, BoxesGame.iDestroyedTotalBoxes);
    }

    [Fact]
    public void BlueBoxGivesInvincibilityThatCountsDownAndScoresBlacks()
    {
        Session.ToPlay();
        int score = BoxesGame.iTotalScores;
        Session.Hit(BoxType.EN_Blue);
        Assert.Equal(score + 50, BoxesGame.iTotalScores);
        Assert.True(WhiteBox.bInvincible);
        Assert.True(Session.Shows("<t2dInvinciple_3>"));
        Session.Hit(BoxType.EN_Black);
        // Rearranged, the total is the starting score plus 50 for blue, 10 for the black absorbed
        // while invincible, and 3 more.
        Assert.Equal(score + 3 + 10, BoxesGame.iTotalScores - 50);
        Assert.False(BoxesGame.bGameOver);
        Session.Run("wait 1");
        // The counter picture steps down once a second: _3 at the hit, _2 after 1 s, _0 after 3 s.
        Assert.True(Session.Shows("<t2dInvinciple_2>"));
        Session.Run("wait 2");
        Assert.True(Session.Shows("<t2dInvinciple_0>"));
        Assert.True(WhiteBox.bInvincible);
        Session.Run("wait 1.1");
        // Invincibility ends between 3 and 4.1 seconds after the hit, and its text goes with it.
        Assert.False(WhiteBox.bInvincible);
        Assert.False(Session.Shows("INVINCIBILITY_TEXT"));
    }

    /// <summary>Makes a red box in its Update pass and lays it on the white box, as GameManager can.</summary>
    class DropRedBoxOnWhiteBox : MonoBehaviour
    {
        /// <summary>
        /// Stays null until the first Update makes the box, and is read by the test afterwards.
        /// </summary>
        public GameObject box;

        void Update()
        {
            // ReferenceEquals ignores Unity's null overloading, so once the box is destroyed and
            // compares equal to null, Update still does not spawn another.
            if (!ReferenceEquals(box, null)) return;
            box = Session.Spawn(BoxType.EN_Red);
            box.transform.position = Session.WhiteBoxObject.transform.position;
        }
    }

    [Fact]
    public void BoxMadeInUpdateOnTheWhiteBoxSplashesAndPops()
    {
        Session.ToPlay();
        DropRedBoxOnWhiteBox dropper = new GameObject("Dropper").AddComponent<DropRedBoxOnWhiteBox>();
        // Cleared so the pop check sees only what follows the dropped box.
        EnginePlayer.Events.Clear();
        Session.Run("wait 0.05");
        Assert.True(dropper.box.GetComponent<GameBox>().bStartDestroy);
        Assert.Contains("sound played: pop", string.Join("\n", EnginePlayer.Events));
        // A box made during an Update pass, on top of the white box, must still start destroying,
        // pop and be left out of alBoxes.
        Assert.DoesNotContain(dropper.box, BoxesGame.alBoxes.Cast<GameObject>());
    }

    [Fact]
    public void InvincibilityAbsorbsABlackBeforeTheShield()
    {
        Session.ToPlay();
        Session.Hit(BoxType.EN_Green);
        Session.Hit(BoxType.EN_Blue);
        Session.Hit(BoxType.EN_Black);
        // Invincibility absorbs the black, so the shield stays and the absorbed count rises to 1.
        Assert.True(WhiteBox.bHasGuard);
        Assert.Equal(1, BoxesGame.iInvincibilityDestroyCount);
    }

    [Fact]
    public void HoldingSlowSlowsEveryBoxAndDrainsTheCharge()
    {
        Session.ToPlay();
        GameObject box = Session.Spawn(BoxType.EN_Black);
        Session.Run("wait 0.05");
        Vector3 speed = box.rigidbody.velocity;
        box.transform.position = new Vector3(0, 8, 0);
        Session.Run("hold 50 740 1");
        // One second of holding at the lower left fills the charge to about 0.1, without slowing
        // anything yet.
        Assert.InRange(BoxesGame.fSlowMotionValue, 0.09f, 0.12f);
        Session.Run("wait 0.05");
        // The x and y speeds are compared as one sum, a single check that the speed is unchanged.
        Assert.Equal(speed.x + speed.y, box.rigidbody.velocity.x + box.rigidbody.velocity.y, 3);
        Session.Run("hold 50 740 0.5");
        Assert.True(WhiteBox.bSlowMotion);
        // Holding with charge slows each box to a tenth of its speed.
        Assert.Equal((speed.x + speed.y) / 10, box.rigidbody.velocity.x + box.rigidbody.velocity.y, 3);
        // The bar is 0.85 of the screen height times the charge, with its bottom at 91% of the
        // height; a charge of 0.1 gives a bar 8.5% of the height, its top at 82.5%.
        float bar = Screen.height * BoxesGame.fSlowMotionValue * 0.85f;
        Assert.True(Session.Shows(new Rect(0, Screen.height * 0.91f - bar, 32, bar) + "  <TexturePowerBar>"));
        Session.Run("hold 50 740 2");
        // Two more seconds of holding drain the charge to 0, after which boxes are back to full
        // speed.
        Assert.Equal(0, BoxesGame.fSlowMotionValue);
        Session.Run("wait 0.05");
        Assert.Equal(speed.x + speed.y, box.rigidbody.velocity.x + box.rigidbody.velocity.y, 3);
    }

    [Fact]
    public void BlackBoxNearTheWhiteBoxIsACloseCall()
    {
        Session.ToPlay();
        GameObject black = Session.Spawn(BoxType.EN_Black);
        Session.Run("wait 0.05");
        black.rigidbody.velocity = new Vector3(0, 0, 0);
        // A stopped black box 1.4 units from the white box lies inside the close-call zone but
        // does not hit it.
        black.transform.position = new Vector3(1.4f, 0, 0);
        int score = BoxesGame.iTotalScores;
        Session.Run("wait 1.1");
        Assert.True(WhiteBox.bClose);
        Assert.Equal("Close", Face.playingClip);
        // After 1.1 s the score has risen by 3 * 2.
        Assert.Equal(score + 3 * 2, BoxesGame.iTotalScores);
        // A wall collider on the other side does not clear the close call; only moving the black
        // box far away does.
        new GameObject("Wall").AddComponent<BoxCollider>().transform.position = new Vector3(-1.4f, 0, 0);
        Session.Run("wait 0.1");
        Assert.True(WhiteBox.bClose);
        black.transform.position = new Vector3(8, 8, 0);
        Session.Run("wait 0.1");
        Assert.False(WhiteBox.bClose);
    }

    [Fact]
    public void PauseStopsBoxesAndTimeAndResumeKeepsThem()
    {
        Session.ToPlay();
        GameObject box = Session.Spawn(BoxType.EN_Black);
        Session.Run("wait 0.05");
        Vector3 speed = box.rigidbody.velocity;
        box.transform.position = new Vector3(0, 8, 0);
        Session.Run("tap 960 30", "wait 1");
        Assert.True(BoxesGame.bGamePause);
        float time = BoxesGame.fTimerInGame;
        Vector3 where = box.transform.position;
        Session.Run("wait 1");
        // While paused the box does not move, compared by the sum of x and y.
        Assert.Equal(where.x + where.y, box.transform.position.x + box.transform.position.y);
        Assert.True(Session.Shows("BUTTON_RED \"Resume\""));
        Session.Run("tap 512 256", "wait 1");
        // After the Resume tap the game is still paused; only the next tap at 500 500 clears the
        // pause.
        Assert.True(BoxesGame.bGamePause);
        Session.Run("tap 500 500");
        Assert.False(BoxesGame.bGamePause);
        // Resuming gives the box back the velocity it had before the pause.
        Assert.Equal(speed.x + speed.y, box.rigidbody.velocity.x + box.rigidbody.velocity.y, 3);
        // The round timer advances less than 0.1 s across all the paused waits.
        Assert.InRange(BoxesGame.fTimerInGame - time, 0, 0.1f);
    }

    [Fact]
    public void PauseOptionsToggleAndQuitReturnsToTheTitle()
    {
        Session.ToPlay();
        // From the pause menu, 512 400 opens the sound and music options.
        Session.Run("tap 960 30", "wait 1", "tap 512 400", "wait 1");
        Assert.True(Session.Shows("BUTTON_GREEN \"Sound\""));
        Session.Run("tap 240 210", "tap 240 400");
        Assert.False(BoxesGame.bEnableSounds);
        Assert.False(BoxesGame.bEnableMusic);
        Assert.Equal("sound stopped: Music", EnginePlayer.Events.Last());
        Session.Run("tap 900 680", "wait 1");
        // Going back reports music as off, since it was switched off here.
        Assert.Contains("analytics event: Boxes_Music_OFF", EnginePlayer.Events);
        // The tap at 512 530 quits to the title, where the score GUI is gone.
        Session.Run("tap 512 530", "wait 1");
        Assert.False(Session.Shows("GUI_SCORE"));
        Assert.True(Session.Shows("BOXES_TITLE"));
        Assert.True(Session.Shows("GameTitle"));
    }

    [Fact]
    public void BlackBoxEndsTheRoundAndRetryStartsANewOne()
    {
        Session.ToPlay();
        Session.Hit(BoxType.EN_Red);
        // The second black box is only spawned, not hit, so the check at 492 shows that game over
        // destroys boxes that were not hit as well.
        GameObject other = Session.Spawn(BoxType.EN_Black);
        Session.Hit(BoxType.EN_Black);
        Assert.True(BoxesGame.bGameOver);
        float survived = BoxesGame.fTimerInGame;
        Assert.Equal("Dead", Face.playingClip);
        Assert.Empty(BoxesGame.alBoxes);
        Session.Run("wait 3");
        Assert.True(other == null);
        // The score is submitted once, no matter how long the game-over screen waits.
        Assert.Single(EnginePlayer.Events, e => e.StartsWith("score submitted"));
        Assert.Contains("score submitted: 106 to LEADERBOARD_ID", EnginePlayer.Events);
        Assert.Contains("analytics event: Destroyed_Boxes DestroyedBoxes=1", EnginePlayer.Events);
        Assert.Contains(EnginePlayer.Events, e => e == "analytics event: Survival_Time Time=" + survived);
        var screen = Session.Run("screen");
        Assert.Contains(screen, l => l.Contains("GAMEOVER_TEXT \" Game over\""));
        // Survival time reads "0:" then the whole seconds then a dot, for rounds under a minute.
        Assert.Contains(screen, l => l.Contains("SURVIVAL_TIME \"0:" + (int)survived + "."));
        Assert.Contains(screen, l => l.Contains("BOX_DESTROYED_COUNT \"1\""));
        Assert.Contains(screen, l => l.Contains("FINAL_SCORE \"106\""));
        // Retry at 290 670 resets the score to 0 and starts the countdown again.
        Session.Run("tap 290 670", "wait 1");
        Assert.True(BoxesGame.bReverseCounter);
        Assert.Equal(0, BoxesGame.iTotalScores);
        Assert.True(Session.Shows("REVERSE_COUNT_"));
        Session.Run("wait 5");
        Assert.False(BoxesGame.bReverseCounter);
        Assert.True(Session.Shows("WhiteBox clip Normal"));
    }

    [Fact]
    public void GameOverQuitReturnsToTheTitleAndScoresShowsTheScore()
    {
        Session.ToPlay();
        Session.Hit(BoxType.EN_Black);
        // Game over, then the tap at 730 670 quits to the title.
        Session.Run("wait 3", "tap 730 670", "wait 1");
        Assert.True(Session.Shows("BOXES_TITLE"));
        Assert.False(Session.Shows("GAMEOVER_TEXT"));
        Session.Run("tap 500 500", "wait 1", "tap 860 330");
        // \b keeps the 3 a whole number, so this round's score of 3 shows on the leaderboard.
        Assert.Matches("^leaderboard LEADERBOARD_ID: .*\\b3\\b", EnginePlayer.Events.Last());
    }

    [Fact]
    public void AchievementsMetInPlayAreSavedOnceAndShownOneAtATime()
    {
        Session.ToPlay();
        // Thirty red hits add 3000 points, enough for Good score but not for Great score.
        for (int i = 0; i < 30; i++) Session.Hit(BoxType.EN_Red);
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement" + BoxesGame.GOOD_SCORE));
        Assert.Equal(0, PlayerPrefs.GetInt("Achievement" + BoxesGame.GREAT_SCORE));
        for (int i = 0; i < 20; i++) Session.Hit(BoxType.EN_Red);
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement" + BoxesGame.GREAT_SCORE));
        // Only one achievement name is on screen at a time; Great score shows after Good score's
        // five seconds, and none shows after eleven.
        Assert.Single(Session.Run("screen"), l => l.Contains("ACHIEVEMENT_NAME"));
        Assert.True(Session.Shows("\"     Good score\""));
        Session.Run("wait 5");
        Assert.True(Session.Shows("\"     Great score!\""));
        Session.Run("wait 6");
        Assert.False(Session.Shows("ACHIEVEMENT_NAME"));
    }

    [Fact]
    public void ShieldShowsTurnsAndHidesWithTheGame()
    {
        Session.ToPlay();
        GameObject shield = GameObject.Find("Shield");
        // The shield object exists only after a green hit.
        Assert.Null(shield);
        Session.Hit(BoxType.EN_Green);
        shield = GameObject.Find("Shield");
        Assert.NotNull(shield);
        // The shield's scale is a fifth of the white box's height.
        Assert.Equal(WhiteBox.fHeight / 5, shield.transform.localScale.x, 3);
        Session.Run("wait 0.5");
        // The shield turns about y, by at least 45 degrees within half a second.
        Assert.True(shield.transform.eulerAngles.y >= 45);
        Assert.True(Session.Shows("Shield turned"));
        Session.Run("tap 960 30", "wait 0.05");
        // Pausing deactivates the shield, and resuming activates it again.
        Assert.False(shield.active);
        Session.Run("tap 512 256", "wait 1", "tap 500 500", "wait 0.1");
        Assert.True(shield.active);
        Session.Hit(BoxType.EN_Blue);
        // A blue hit hides the shield while the invincible face plays.
        Assert.False(shield.active);
        Assert.Equal("Invincible", Face.playingClip);
    }
}
