/*
 * Exercises game rules through Session: achievement flags kept in PlayerPrefs, how boxes spawn
 * (edge, speed, size and position limits), black-box timing and the red-to-black ratio, and that
 * an already saved achievement is not shown again. Parallel runs are turned off because every test
 * shares the game's static state and the PlayerPrefs file.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    public RuleTests()
    {
        // xUnit builds a new instance for each test, so each test starts from an empty prefs file
        // and the achievement is unset.
        PlayerPrefs.path = Path.GetTempFileName();
    }

    [Fact]
    public void AchievementStatusFollowsWhatIsStored()
    {
        BoxesGame.ReadAchievementStatus();
        Assert.False(BoxesGame.GetAchievementStatus(BoxesGame.READ_HELP));
        BoxesGame.WritePlayerPreps(BoxesGame.READ_HELP, true);
        Assert.True(BoxesGame.GetAchievementStatus(BoxesGame.READ_HELP));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement6"));
        BoxesGame.WritePlayerPreps(BoxesGame.READ_HELP, false);
        Assert.False(BoxesGame.GetAchievementStatus(BoxesGame.READ_HELP));
    }
}

public class SpawnRuleTests
{
    [Fact]
    public void BoxesNeverComeFromTheSameEdgeTwiceAndDriftWithinTheirClamps()
    {
        Session.ToPlay();
        GameBoxesManager manager = Session.Manager;
        GameBox last = null;
        float lastVelocity = manager.fLastVelocity;
        for (int i = 0; i < 60; i++)
        {
            GameBox box = Session.Spawn(GameBoxesManager.BoxType.EN_Red).GetComponent<GameBox>();
            Vector3 v = box.v3Speed;
            // With one axis always zero, the sum's absolute value is the speed, e.g. (0, -3) gives
            // 3.
            float speed = Mathf.Abs(v.x + v.y);
            // Each speed stays within 0.6 to 1.8 times the previous one, narrowed by the manager's
            // clamps; a previous 5 allows 3 to 9.
            Assert.InRange(speed, System.Math.Max(lastVelocity * 0.6f, manager.fMinGameBoxSpeed), System.Math.Min(lastVelocity * 1.8f, manager.fMaxGameBoxSpeed));
            Assert.True(v.x == 0 || v.y == 0);
            if (last != null)
            {
                Assert.NotEqual(last.EN_BoxPosition, box.EN_BoxPosition);
                Assert.InRange((int)box.EN_Size - (int)last.EN_Size, -2, 2);
            }
            Vector3 p = box.transform.position;
            // The left bound allows 1.5 units past the screen edge.
            Assert.InRange(p.x, BoxesGame.fLeftSideOfScreenToWorld - 1.5f, BoxesGame.fRightSideOfScreenToWorld);
            Assert.InRange(p.y, BoxesGame.fBottomSideOfScreenToWorld, BoxesGame.fTopSideOfScreenToWorld);
            last = box;
            lastVelocity = speed;
        }
    }

    [Fact]
    public void BlackBoxesComeOnAShrinkingIntervalWithRedAmongThem()
    {
        Session.ToPlay(calm: false);
        Session.Run("wait 0.1");
        float start = BoxesGame.fGenerateBoxStartTimeValue;
        Session.Run("wait 6");
        GameBoxesManager manager = Session.Manager;
        Assert.True(BoxesGame.fGenerateBoxStartTimeValue > start);
        Assert.InRange(manager.iBlackBoxCount, 4, 12);
        // Integer division sets the red range; 10 black boxes allow 3 to 5 red.
        Assert.InRange(manager.iRedBoxCount, manager.iBlackBoxCount / 3, manager.iBlackBoxCount / 2);
        Assert.Equal(0, manager.iBlueBoxCount);
    }

    [Fact]
    public void AnAchievementAlreadySavedIsNotShownAgain()
    {
        Session.Start();
        // Set after Start, because Start points PlayerPrefs at a new file.
        PlayerPrefs.SetInt("Achievement" + BoxesGame.GOOD_SCORE, 1);
        Session.Run("wait 0.5", "tap 970 50", "wait 1", "tap 500 500", "wait 1", "tap 500 160", "wait 1");
        BoxesGame.fGenerateBoxStartTimeValue = -1000;
        Session.Run("wait 5");
        // Each Hit puts a red box on the white box, then waits 0.05 seconds.
        for (int i = 0; i < 30; i++) Session.Hit(GameBoxesManager.BoxType.EN_Red);
        Session.Run("wait 1");
        Assert.False(Session.Shows("ACHIEVEMENT_NAME"));
    }
}
