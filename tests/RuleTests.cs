using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    public RuleTests()
    {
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
