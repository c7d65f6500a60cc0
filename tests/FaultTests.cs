/*
 * Checks edge cases of the example game through the Game helper: a level count above the number of
 * level scenes, a level started without the ad manager, an award given before the achievements
 * list was opened, and stars shown after a round ended through GameMenu.OnEnd.
 */
using Xunit;

public class FaultTests
{
    [Fact]
    public void MoreLevelsThanLevelScenesAreCutToTheLevelScenes()
    {
        Scenes.levelsCount = 4;
        // Scenes.levelsCount is static and later tests read it too, so the finally block puts back
        // 3 whatever happens.
        try
        {
            Assert.Contains("[error]", Game.Start());
            Assert.Contains("buttons: Back, level1, level2, level3\n", Game.Play("click Levels"));
        }
        finally { Scenes.levelsCount = 3; }
    }

    [Fact]
    public void CancelInALevelPlayedWithoutTheAdManagerShowsTheLostMenu()
    {
        // As in a run that began at a level scene: no ad manager was ever made.
        AdsManager.Instance = null;
        Game.Start("Level1");
        Game.Play("key F2", "wait 3");
        Assert.Contains("panels: ScorePanel, InfoPanel, EndPanel\n", Game.Play("click Cancel"));
    }

    [Fact]
    public void AnAwardBeforeTheListWasEverOpenedShowsTheBannerAndSaves()
    {
        Game.Start();
        Assert.Contains("BannerText: Rich", Game.Play("achieve 2"));
        Assert.True(PlayerProfiler.GetAchieve(2));
        Assert.Contains("AchieveItem(Clone)/Image: medal-rich, AchievementBanner", Game.Play("click Achievements"));
    }

    [Fact]
    public void ARoundEndedWithProgressShowsItsStarsOnTheLevelButton()
    {
        Game.Start();
        Game.Play("click Play");
        GameMenu.Instance.OnEnd(12, 2);
        Game.Play("wait 3.1", "click Cancel", "click Menu");
        Assert.Contains("level1/Star1: star-full, level1/Star2: star-full, level1/Star3: star-empty", Game.Play("click Levels"));
    }
}
