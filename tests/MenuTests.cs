/*
 * Drives the main menu through click, key, wait and achieve commands and checks the printed
 * screen: panels opened and closed by their buttons and Escape, the levels grid with locks and
 * stars, the achievements list and banner, progress saved across runs and the interstitials shown
 * on the way. Calls such as LevelsInfo.SetStatus and PlayerProfiler.SetAchieve change state
 * between commands, and the next screen printed shows the change.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartOpensTheMainMenuAndShowsTheFirstInterstitialOnce()
    {
        var screen = Game.Start();
        Assert.Contains("== MainMenu ==\npanels: MainPanel\n", screen);
        Assert.Single(Regex.Matches(screen, @"\[ad\] interstitial"));
        // Start shows the interstitial once; a further second of play must print no other ad.
        Assert.DoesNotContain("[ad]", Game.Play("wait 1"));
        // Start also keeps the screen awake: -1 is SleepTimeout.NeverSleep.
        Assert.Equal(-1, Screen.sleepTimeout);
    }

    [Fact]
    public void MenuPanelsOpenFromTheirButtonsAndCloseWithBackOrEscape()
    {
        Game.Start();
        // Settings and Levels show an interstitial when opened and Shop shows none; each panel is
        // opened twice so that both Back and Escape are checked as ways to close it.
        foreach (var (button, panel, ad) in new[] { ("Settings", "SettingsPanel", true), ("Levels", "LevelsPanel", true), ("Shop", "ShopPanel", false) })
        {
            var screen = Game.Play("click " + button);
            Assert.Contains("panels: " + panel + "\n", screen);
            Assert.Equal(ad, screen.Contains("[ad] interstitial"));
            Assert.Contains("panels: MainPanel\n", Game.Play("click Back"));
            Game.Play("click " + button);
            Assert.Contains("panels: MainPanel\n", Game.Play("key Escape"));
        }
        // With no panel open over the main menu, Escape opens the exit panel instead of closing
        // anything.
        Assert.Contains("panels: ExitPanel\n", Game.Play("key Escape"));
        Assert.Contains("panels: MainPanel\n", Game.Play("click Back"));
        Assert.Contains("panels: ExitPanel\n", Game.Play("click Exit"));
        // The first Exit click only opens the exit panel; the second, on that panel, quits.
        Assert.False(Engine.quit);
        Game.Play("click Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelsGridShowsLocksNumbersAndStarsAndLoadsOnlyUnlockedLevels()
    {
        Game.Start();
        // Level 2 unlocked with progress 2 shows two full stars of three, while level 3, still
        // locked, shows only the lock image and gets no number label.
        LevelsInfo.SetStatus(2, true);
        LevelsInfo.SetProgress(2, 2);
        var screen = Game.Play("click Levels");
        Assert.Contains("buttons: Back, level1, level2, level3\nlabels: Number: 1, Number: 2\n", screen);
        Assert.Contains("images: level1/LevelButton: level, level1/Star1: star-empty, level1/Star2: star-empty, level1/Star3: star-empty, "
            + "level2/LevelButton: level, level2/Star1: star-full, level2/Star2: star-full, level2/Star3: star-empty, level3/LevelButton: lock\n", screen);
        // A locked level's button loads nothing, so the main menu stays; an unlocked one loads its
        // scene.
        Assert.Contains("== MainMenu ==", Game.Play("click level3"));
        Assert.Contains("== Level2 ==", Game.Play("click level2"));
    }

    [Fact]
    public void AchievementsListShowsEachOnceWithUnreachedAtHalfOpacity()
    {
        Game.Start();
        // Only achievement 1 is set, so Collector alone is drawn at full opacity.
        PlayerProfiler.SetAchieve(1);
        Game.Play("click Achievements");
        // Clicking Achievements a second time must not add the items again: each title appears
        // once.
        var screen = Game.Play("click Achievements");
        Assert.Contains("labels: Title: First parcel, Title: Collector, Title: Rich\n", screen);
        Assert.Contains("images: AchieveItem(Clone)/Image: medal-first-parcel (50% opacity), AchieveItem(Clone)/Image: medal-collector, "
            + "AchieveItem(Clone)/Image: medal-rich (50% opacity)\n", screen);
        Assert.DoesNotContain("AchievementsPanel", Game.Play("click Back"));
    }

    [Fact]
    public void AwardShowsTheBannerUntilItsAnimationEndsAndSavesAndMarksTheAchievement()
    {
        Game.Start();
        Game.Play("click Achievements");
        // Awarding achievement 2 while the list is open shows the banner and redraws that list
        // entry at full opacity.
        var screen = Game.Play("achieve 2");
        Assert.Contains("BannerText: Rich", screen);
        Assert.Contains("images: AchieveItem(Clone)/Image: medal-first-parcel (50% opacity), AchieveItem(Clone)/Image: medal-collector (50% opacity), "
            + "AchieveItem(Clone)/Image: medal-rich, AchievementBanner/BannerImage: medal-rich\n", screen);
        Assert.True(PlayerProfiler.GetAchieve(2));
        // Two seconds are enough for the banner's animation to end and hide it.
        Assert.DoesNotContain("Banner", Game.Play("wait 2"));
    }

    [Fact]
    public void SavedProgressIsReadBackOnTheNextRun()
    {
        Game.Start();
        LevelsInfo.SetStatus(2, true);
        LevelsInfo.SetProgress(2, 3);
        PlayerProfiler.SetAchieve(0);
        PlayerPrefs.SetInt("Score", 7);
        // Save writes the prefs file, and the next Start keeps that file because keepPrefs is
        // true, so the new run begins from these values.
        PlayerPrefs.Save();

        Game.Start(keepPrefs: true);
        Assert.Contains("level2/LevelButton: level, level2/Star1: star-full, level2/Star2: star-full, level2/Star3: star-full", Game.Play("click Levels"));
        Game.Play("click Back");
        Assert.Contains("Image: medal-first-parcel, ", Game.Play("click Achievements"));
        // The saved Score of 7 reappears as the best score shown in the level.
        Assert.Contains("Best: $7", Game.Play("click Play"));
    }

    [Fact]
    public void MoreGamesOpensItsAddress()
    {
        Game.Start();
        Assert.Contains("[url] https://play.google.com/store/apps/developer?id=Sample+Developer", Game.Play("click MoreGames"));
    }
}
