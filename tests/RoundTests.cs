/*
 * Plays rounds on the level scenes and checks belt motion, parcel taps and their menus, scoring,
 * pausing and each way a round ends. Positions follow a belt that moves parcels from x=-40 at 20
 * units a second, half that while a parcel's menu is open, and are compared within 0.5. Random
 * items are fixed with Game.NextItem between clicking Open and the wait in which the parcel opens.
 * F2 forces a loss and F1 a completed level, and Stats.Instance and GameMenu.IsEnd are read
 * directly next to the printed screen.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

public class RoundTests
{
    [Fact]
    public void PlayStartsARoundOnLevelOne()
    {
        Game.Start();
        // Set after Start so that the round's Best label reads the stored 42, while the score
        // starts at 0 with all ten misses left.
        PlayerPrefs.SetInt("Score", 42);
        var screen = Game.Play("click Play");
        Assert.Contains("== Level1 ==\npanels: GamePanel, ControlsPanel, JoystickPanel, UserPanel, ScorePanel, InfoPanel\n", screen);
        Assert.Contains("labels: Score: $0, Best: $42, Missed: 10/10\n", screen);
        Assert.Contains("sounds: conveyer\n", screen);
    }

    [Fact]
    public void ParcelsRideTheBeltAndTenMissesEndTheRound()
    {
        Game.Start();
        Game.Play("click Play", "wait 3.5");
        // From x=-40 at 20 units a second the first parcel reaches -40 + 20 * 3.5 = 30, and the
        // next trails it by 20, one second of belt travel.
        Assert.Equal(30, Game.Parcels[0].transform.position.x, 0.5);
        Assert.Equal(20, Game.Parcels[0].transform.position.x - Game.Parcels[1].transform.position.x, 0.5);
        // No parcel has gone past the end yet, so all ten misses are left.
        Assert.Equal(10, Stats.Instance.missedBoxCount);

        Game.Play("wait 0.5");
        // Half a second later the first parcel has gone past and cost a miss; the former second
        // one, at 10 + 20 * 0.5 = 20, is now first.
        Assert.Equal(9, Stats.Instance.missedBoxCount);
        Assert.Equal(20, Game.Parcels[0].transform.position.x, 0.5);

        // Parcels passing one a second take the last nine misses within 9.5 seconds and end the
        // round, but the continue panel comes only three seconds later.
        Assert.DoesNotContain("ContinuePanel", Game.Play("wait 9.5"));
        Assert.True(GameMenu.IsEnd);
        Assert.Contains("panels: ScorePanel, InfoPanel, ContinuePanel, FirstPanel\n", Game.Play("wait 3"));
    }

    [Fact]
    public void TappingAParcelOpensItsMenuSlowsTheBeltAndBlocksTapsAndSpawning()
    {
        Game.Start();
        Game.Play("click Play", "wait 1");
        var screen = Game.Play("tap 1");
        // Tapping parcel 1 opens its menu with these buttons, halves the belt to 10 and raises the
        // time scale to 1.005.
        Assert.Contains("buttons: Pause, Skip, Kick, Open\n", screen);
        Assert.Contains("#1 at x=-19.6 (menu open)", screen);
        Assert.Contains("belt speed: 10\ntime scale: 1.005\nsounds: pickUp, conveyer\n", screen);

        int parcels = Game.Parcels.Length;
        // While the menu is open no new parcel appears and the second tap does nothing; parcel 1
        // moves only from -19.6 to about 0.5, that is 10 * 2 = 20 at the slowed speed.
        screen = Game.Play("wait 2", "tap 1");
        Assert.Equal(parcels, Game.Parcels.Length);
        Assert.Contains("#1 at x=0.5 (menu open)", screen);
        Assert.DoesNotContain("time scale: 1.01", screen);
    }

    [Fact]
    public void AnUnhandledParcelGivesControlBackAtTurnOffAndCostsAMiss()
    {
        Game.Start();
        Game.Play("click Play", "wait 3", "tap 1");
        // The parcel tapped at 3 seconds is left unhandled; within 1.5 seconds its menu closes, a
        // miss is counted and the belt is back at 20.
        var screen = Game.Play("wait 1.5");
        Assert.DoesNotContain("menu open", screen);
        Assert.Contains("Missed: 9/10", screen);
        Assert.Contains("belt speed: 20", screen);
        // Taps work again afterwards, here on the last parcel listed.
        Assert.Contains("menu open", Game.Play("tap " + Game.Parcels.Length));
    }

    [Fact]
    public void HandledParcelsAndTheEmptyBeltIgnoreTapsAndEveryFiftiethTapShowsAnAd()
    {
        Game.Start();
        Game.Play("click Play", "wait 1", "tap 1", "click Skip");
        // Parcel 1 was already handled by Skip, so tapping it again opens nothing.
        Assert.DoesNotContain("menu open", Game.Play("tap 1"));

        // Taps with tap 0, which hit no parcel, still count: 2 parcel taps plus these 47 make 49
        // with no ad, and the next one, the fiftieth, shows the interstitial.
        Assert.DoesNotContain("[ad]", Game.Play(Enumerable.Repeat("tap 0", 47).ToArray()));
        var screen = Game.Play("tap 0");
        Assert.Contains("[ad] interstitial", screen);
        Assert.DoesNotContain("menu open", screen);
        Assert.Contains("time scale: 1.01\n", screen);
    }

    [Fact]
    public void SkipAndKickEachPayFiveAndFreeTheBelt()
    {
        Game.Start();
        Game.Play("click Play", "wait 1", "tap 1");
        // Skip pays 5, brings the belt back to 20 and closes the menu.
        var screen = Game.Play("click Skip");
        Assert.Contains("Score: $5", screen);
        Assert.Contains("belt speed: 20", screen);
        Assert.Contains("boxAccept", screen);
        Assert.DoesNotContain("menu open", screen);

        // Kick on the second parcel pays 5 more, pushes it upward through its Rigidbody and costs
        // no miss.
        Game.Play("tap 2");
        var kicked = Game.Parcels[1];
        screen = Game.Play("click Kick");
        Assert.Contains("Score: $10", screen);
        Assert.Contains("belt speed: 20", screen);
        Assert.Contains("boxKick", screen);
        Assert.True(kicked.GetComponent<Rigidbody>().force.y > 0);
        Assert.Equal(10, Stats.Instance.missedBoxCount);
    }

    [Fact]
    public void OpeningAParcelShowsItsItemAddsItsPriceAndTheNextTapHidesIt()
    {
        Game.Start();
        Game.Play("click Play", "wait 1", "tap 1", "click Open");
        // Seeded after Open is clicked and before the wait in which the parcel opens, so that item
        // 3, a Watch worth $50, comes out; its price goes straight into the score.
        Game.NextItem(3);
        var screen = Game.Play("wait 1");
        Assert.Contains("Score: $50, Best: $0, Missed: 10/10, ItemName: Watch, ItemCost: $50\n", screen);
        Assert.Contains("boxOpen", screen);
        Assert.Contains("belt speed: 20", screen);
        // The next tap hides the item's name and price.
        Assert.DoesNotContain("ItemName", Game.Play("tap 2"));
    }

    [Fact]
    public void TheLosingItemEndsTheRoundAndSavesANewBestScore()
    {
        Game.Start();
        Game.Play("click Play", "wait 2", "tap 1", "click Skip", "tap 2", "click Open");
        // Item 0, the Bomb, ends the round; the $5 from Skip is above the empty prefs' best of 0,
        // so it is saved as Score.
        Game.NextItem(0);
        var screen = Game.Play("wait 1");
        Assert.Contains("ItemName: Bomb, ItemCost: $0", screen);
        Assert.Contains("lose", screen);
        Assert.Equal(5, PlayerPrefs.GetInt("Score"));
        // The continue panel follows three seconds after that end.
        Assert.Contains("ContinuePanel", Game.Play("wait 3"));
    }

    [Fact]
    public void PauseStopsTimeAndTheBeltSoundUntilResumed()
    {
        Game.Start();
        Game.Play("click Play", "wait 1");
        var screen = Game.Play("click Pause");
        Assert.Contains("panels: PausePanel\n", screen);
        // Pause sets the time scale to 0 and silences the belt, so a second's wait leaves the
        // parcel where it was.
        Assert.Contains("time scale: 0\nsounds: \n", screen);
        float x = Game.Parcels[0].transform.position.x;
        Game.Play("wait 1");
        Assert.Equal(x, Game.Parcels[0].transform.position.x);

        // Escape toggles: from the pause panel it resumes, and from the game it pauses again.
        screen = Game.Play("key Escape");
        Assert.Contains("panels: GamePanel", screen);
        Assert.Contains("time scale: 1\nsounds: conveyer\n", screen);
        Assert.Contains("panels: PausePanel\n", Game.Play("key Escape"));
        Assert.Contains("time scale: 1\n", Game.Play("click Resume"));
    }

    [Fact]
    public void PausingWhileTheRoundEndsHoldsTheEndUntilResumed()
    {
        Game.Start();
        // F2 ends the round and Escape pauses at once; the end screen is held through five paused
        // seconds and comes three seconds after resuming.
        Game.Play("click Play", "key F2", "key Escape");
        Assert.DoesNotContain("ContinuePanel", Game.Play("wait 5"));
        Game.Play("key Escape");
        Assert.Contains("ContinuePanel", Game.Play("wait 3"));
    }

    [Fact]
    public void TheRoundEndsOnTheEndPanelWithScoreAndUnlocksTheNextLevel()
    {
        Game.Start();
        LevelsInfo.SetStatus(2, true);
        // On level 2 the round ends on the end panel rather than the continue panel, and level 3
        // becomes unlocked.
        Game.Play("click Levels", "click level2", "wait 13.5");
        var screen = Game.Play("wait 3");
        Assert.Contains("panels: ScorePanel, InfoPanel, EndPanel\nbuttons: NextLevel, Restart, Menu\n", screen);
        Assert.Contains("Final: Level complete, FinalScore: 0\n", screen);
        Assert.True(LevelsInfo.GetStatus(3));
        Assert.Contains("== MainMenu ==", Game.Play("key Escape"));
    }

    [Fact]
    public void ALossForcedWithF2ShowsNoScoreNorNextLevel()
    {
        Game.Start();
        LevelsInfo.SetStatus(2, true);
        Game.Play("click Levels", "click level2", "key F2");
        var screen = Game.Play("wait 3");
        // A forced loss drops the NextLevel button and the score line, and level 3 stays locked.
        Assert.Contains("buttons: Restart, Menu\n", screen);
        Assert.Contains("Final: Game over\n", screen);
        Assert.False(LevelsInfo.GetStatus(3));
    }

    [Fact]
    public void ContinueAfterAVideoResumesWithTenMissesLeft()
    {
        Game.Start();
        // 13.5 seconds use up all ten misses on level 1, and three more bring the continue panel.
        Game.Play("click Play", "wait 13.5", "wait 3");
        var screen = Game.Play("click Video");
        Assert.Contains("[ad] rewarded video", screen);
        Assert.Contains("buttons: Continue\n", screen);
        screen = Game.Play("click Continue");
        Assert.Contains("panels: GamePanel", screen);
        Assert.Contains("time scale: 1\nsounds: conveyer", screen);
        // Continuing after the video restores all ten misses and normal time.
        Assert.Equal(10, Stats.Instance.missedBoxCount);

        // Shown again, the panel starts at its first choice; with no video loaded an interstitial shows.
        Game.Play("key F2", "wait 3");
        Appodeal.initialize("example-app-key", Appodeal.INTERSTITIAL);
        Assert.Contains("[ad] interstitial", Game.Play("click Video"));
    }

    [Fact]
    public void CancelShowsTheLostMenuWithScoreAndBestScore()
    {
        Game.Start();
        PlayerPrefs.SetInt("Score", 42);
        Game.Play("click Play", "wait 13.5", "wait 3");
        var screen = Game.Play("click Cancel");
        Assert.Contains("panels: ScorePanel, InfoPanel, EndPanel\nbuttons: Restart, Menu\n", screen);
        // The lost menu shows the round's score of 0 next to the stored best of 42, and an
        // interstitial is shown with it.
        Assert.Contains("Final: Game over, FinalScore: 0, BestScore: 42\n", screen);
        Assert.Contains("[ad] interstitial", screen);
    }

    [Fact]
    public void GameMenuRestartsGoesToTheMenuAndLoadsTheNextLevelUnlessLast()
    {
        Game.Start();
        LevelsInfo.SetStatus(2, true);
        Game.Play("click Play", "wait 1", "click Pause");
        var screen = Game.Play("click Restart");
        Assert.Contains("== Level1 ==", screen);
        // Restart reloads level 1 from scratch: one parcel, back at its start.
        Assert.Contains("parcels: #1 at x=-40.0\n", screen);
        Game.Play("click Pause");
        Assert.Contains("== MainMenu ==", Game.Play("click Menu"));

        // F1 completes level 2 and unlocks level 3, which NextLevel then loads.
        Game.Play("click Levels", "click level2", "key F1", "wait 3");
        Assert.Contains("== Level3 ==", Game.Play("click NextLevel"));
        // Level 3 is the last of the three levels, so its end panel offers no NextLevel button.
        Game.Play("key F1");
        screen = Game.Play("wait 3");
        Assert.Contains("Final: Level complete", screen);
        Assert.Contains("buttons: Restart, Menu\n", screen);
    }
}
