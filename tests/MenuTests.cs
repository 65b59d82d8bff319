/*
 * Drives the game through Session with scripted input such as "wait s", "tap x y" and "drag x y dx
 * dy", then checks three outputs: lines of the "screen" dump that Session.Shows searches, the
 * EnginePlayer.Events log of sounds, analytics, URLs and level loads, and the values kept in
 * PlayerPrefs. Each test calls Session.Start or Session.ToMenu before its first command.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1-7: the banner, the title and the main menu's pages.</summary>
public class MenuTests
{
    [Fact]
    public void SkipOnTheBannerLoadsTheGame()
    {
        Session.Start();
        Session.Run("wait 0.5");
        // Skip must already be on screen half a second in, before the tap at the top right is
        // expected to hit it.
        Assert.True(Session.Shows("Skip"));
        Session.Run("tap 970 50");
        Assert.Contains("level loaded: Game", EnginePlayer.Events);
        // Skipping loads the Game level without opening any store URL, unlike the Buy tap in the
        // next test.
        Assert.DoesNotContain(EnginePlayer.Events, e => e.StartsWith("URL opened"));
    }

    [Fact]
    public void BuyOnTheBannerOpensTheMarketAndLoadsTheGame()
    {
        Session.Start();
        Session.Run("wait 0.5", "tap 500 700");
        Assert.Contains(EnginePlayer.Events, e => e.StartsWith("URL opened: http://itunes.apple.com/"));
        Assert.Contains("level loaded: Game", EnginePlayer.Events);
    }

    [Fact]
    public void TitleCreatesTheSettingsPlaysMusicAndATapOpensTheMenu()
    {
        Session.Start();
        Session.Run("wait 0.5", "tap 970 50", "wait 1");
        string prefs = File.ReadAllText(PlayerPrefs.path);
        Assert.Contains("IsSound=1", prefs);
        Assert.Contains("IsMusic=1", prefs);
        // Achievements are numbered 0 to 16, and each of the 17 keys is written as 0 on the first
        // title.
        for (int i = 0; i < 17; i++) Assert.Contains("Achievement" + i + "=0", prefs);
        Assert.Contains("sound played: Music", EnginePlayer.Events);
        Assert.True(Session.Shows("BOXES_TITLE"));
        // The quotes match a button label, so no Play button may be drawn before the title is
        // tapped.
        Assert.False(Session.Shows("\"Play\""));
        Session.Run("tap 500 500", "wait 1");
        // The rect is x, y, width, height in GUI coordinates with y running down, so PlayTests'
        // "tap 500 160" falls inside it: 369 ≤ 500 < 659 and 108 ≤ 160 < 227.
        Assert.True(Session.Shows("button  [369 108 290 119] BUTTON_BLUE \"Play\""));
    }

    [Fact]
    public void TitleKeepsSettingsThatAreOff()
    {
        Session.Start();
        PlayerPrefs.SetInt("IsMusic", 0);
        Session.Run("wait 0.5", "tap 970 50", "wait 1");
        Assert.False(BoxesGame.bEnableMusic);
        Assert.DoesNotContain("sound played: Music", EnginePlayer.Events);
    }

    [Fact]
    public void MenuButtonsSlideInAndBackReturns()
    {
        Session.Start();
        Session.Run("wait 0.5", "tap 970 50", "wait 1", "tap 500 500");
        Assert.True(Session.Shows("BUTTON_BLUE \"Play\""));
        // Right after the tap the button exists but not at its final rect, because it is still
        // sliding in.
        Assert.False(Session.Shows("[369 108 290 119] BUTTON_BLUE"));
        Session.Run("wait 1");
        Assert.True(Session.Shows("[369 108 290 119] BUTTON_BLUE \"Play\""));
        Session.Run("tap 500 330", "wait 1");
        Assert.True(Session.Shows("HELP_BACKGROUND"));
        Session.Run("tap 900 680", "wait 1.5");
        Assert.False(Session.Shows("HELP_BACKGROUND"));
        Assert.True(Session.Shows("[369 108 290 119] BUTTON_BLUE \"Play\""));
    }

    [Fact]
    public void OptionsToggleSoundAndMusicAndReportTheOffsOnBack()
    {
        Session.ToMenu();
        Session.Run("tap 160 330", "wait 1", "tap 240 210", "tap 240 400", "wait 0.2");
        // Two OFF lines are the sound status and the music status, after the taps at y 210 and
        // 400.
        Assert.Equal(2, Session.Run("screen").Count(l => l.Contains("SOUND_MUSIC_STATUS_TEXT \"OFF\"")));
        Assert.Equal(0, PlayerPrefs.GetInt("IsSound"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsMusic"));
        Assert.Equal("sound stopped: Music", EnginePlayer.Events.Last());
        // Tapping music a second time turns it back on, so by Back only sound is off.
        Session.Run("tap 240 400");
        Assert.Equal("sound played: Music", EnginePlayer.Events.Last());
        Assert.Equal(1, PlayerPrefs.GetInt("IsMusic"));
        Session.Run("tap 900 680", "wait 1.5");
        // Analytics are sent on Back for the settings that are off at that moment: sound stays off
        // and reports, while music, switched back on, does not.
        Assert.Contains("analytics event: Boxes_Sound_OFF", EnginePlayer.Events);
        Assert.DoesNotContain("analytics event: Boxes_Music_OFF", EnginePlayer.Events);
    }

    [Fact]
    public void HelpShowsItsPageAndSavesTheAchievement()
    {
        Session.ToMenu();
        Session.Run("tap 500 330", "wait 1");
        Assert.True(Session.Shows("HELP_BACKGROUND"));
        Assert.Contains("analytics event: Boxes_HelpMenu", EnginePlayer.Events);
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement" + BoxesGame.READ_HELP));
    }

    [Fact]
    public void ScoresShowsTheLeaderboard()
    {
        Session.ToMenu();
        BoxesGame.openfeint.SubmitScore(BoxesGame.sLeaderboardID, 70);
        BoxesGame.openfeint.SubmitScore(BoxesGame.sLeaderboardID, 900);
        Session.Run("tap 860 330");
        Assert.Contains("analytics event: Boxes_HighScore", EnginePlayer.Events);
        // The regex needs 900 before 70, so the leaderboard lists the higher score first.
        Assert.Matches("^leaderboard LEADERBOARD_ID: 900, .*70", EnginePlayer.Events.Last());
    }

    /// <summary>
    /// Returns the x of the first screen line drawing the given picture, read as the first integer
    /// after '['; "[-700 0 1024 768]" gives -700.
    /// </summary>
    static float PageX(string picture)
    {
        string line = Session.Run("screen").First(l => l.Contains("<" + picture + ">"));
        return float.Parse(Regex.Match(line, @"\[(-?\d+)").Groups[1].Value);
    }

    [Fact]
    public void AchievementsPageListsAllAndPagesByDragging()
    {
        Session.ToMenu();
        Session.Run("tap 500 500", "wait 1.5");
        var screen = Session.Run("screen");
        Assert.Equal(17, screen.Count(l => l.Contains("ACHIEVED_STATUS_")));
        Assert.Contains(screen, l => l.Contains("ACHIEVED_TITLE_achieved \"For the compulsive\""));
        Assert.Contains(screen, l => l.Contains("ACHIEVED_BODY_incomplete \"Earn over 8000 points\""));
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement" + BoxesGame.READ_ACHIEVEMENT));
        Assert.Equal(0, PageX("t2SwipePics0"));
        // A 700-pixel leftward drag moves to the second page, whose x settles near 0 after the
        // wait.
        Session.Run("drag 800 300 -700 0", "wait 1");
        Assert.InRange(PageX("t2SwipePics1"), -10, 10);
        // A short 100-pixel drag back leaves the second page in place rather than returning to the
        // first.
        Session.Run("drag 200 300 100 0", "wait 1");
        Assert.InRange(PageX("t2SwipePics1"), -10, 10);
    }
}
