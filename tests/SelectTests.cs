/*
 * Drives the menu's selection screens: the season and survival scrollers, level pages, the Hall of
 * Fame with its dungeon and achievement gallery, the daily bonus, screen fitting and the lives
 * panel. Tests write progress to PlayerPrefs or GameController statics and open a view. They then
 * drag, click or press Escape, run engine time, and assert on positions, texture names, labels and
 * saved choices. Progress and Reopen are used together: the first sets the counts, the second
 * makes an open view read them again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class SelectTests : GameTest
{
    /// <summary>
    /// Writes the same counts to the static fields and to prefs, so code reading either source sees
    /// the same progress.
    /// </summary>
    static void Progress(int s1, int s2)
    {
        GameController.S1LevelsCompleted = s1;
        GameController.S2LevelsCompleted = s2;
        PlayerPrefs.SetInt("Season1LevelsCompleted", s1);
        PlayerPrefs.SetInt("Season2LevelsCompleted", s2);
    }

    /// <summary>
    /// Turning the view off and on, then stepping a frame, makes it set itself up again with the
    /// current progress.
    /// </summary>
    static void Reopen(GameObject view)
    {
        view.SetActive(false);
        view.SetActive(true);
        Engine.Step(Frame);
    }

    static string Image(string level) { return Get(level).transform.Find("Image").GetComponent<UITexture>().mainTexture.name; }
    static Vector3 At(string name) { return Get(name).transform.localPosition; }
    static string Text(string name) { return Get(name).GetComponent<UILabel>().text; }
    static string Pic(string name) { return Get(name).GetComponent<UITexture>().mainTexture.name; }
    static string Page(string season = "") { return Get("PageNumber" + season).GetComponent<UILabel>().text; }
    /// <summary>
    /// Opens the menu and clicks the hall button three times, 0.4 s apart, before returning the
    /// hall's controller.
    /// </summary>
    static HallOfFameMain OpenHallOfFame()
    {
        OpenMenu();
        for (int i = 0; i < 3; i++)
        {
            Engine.Click(Get("FameHallButton"));
            Run(0.4f);
        }
        return Get("HallOfFame").GetComponent<HallOfFameMain>();
    }

    [Fact]
    public void SeasonSelectDragStepsFloorWithCameraKingAndRopeAndSavesIt()
    {
        // 100 season-1 levels done unlocks two seasons, hides the cloud and keeps the selector
        // music at 0.25.
        PlayerPrefs.SetInt("Season1LevelsCompleted", 100);
        OpenMenu("SeasonSelect");
        Engine.Step(Frame);
        var sss = Get("SeasonSelect").GetComponent<SeasonSelectScroll>();
        var music = sss.MainMusic;
        Assert.Equal(2, sss.SeasonsUnlocked);
        Assert.False(Get("SeasonCloud").activeSelf);
        Assert.Equal(0.25f, music.volume);

        // A 20 px drag selects season 2 and saves it. After 1.5 s the camera is at y 700 and the
        // king at y 500.
        Drag(20);
        Assert.Equal(2, sss.SelectedSeason);
        Assert.Equal(2, PlayerPrefs.GetInt("MenuSelectedSeason"));
        Run(1.5f);
        Assert.Equal(700f, Get("SeasonCamera").transform.localPosition.y, 1);
        Assert.Equal(500f, Get("SeasonKing").transform.localPosition.y, 1);
        Assert.NotNull(Get("SeasonRope").GetComponent<UI2DSprite>().nextSprite);

        // Entering season 2 hides the selector, raises the music to 1 and opens on page 1.
        Engine.Click(Get("Season2Button"));
        Assert.True(Get("Season2").activeSelf);
        Assert.False(Get("SeasonSelect").activeSelf);
        Assert.Equal(1f, music.volume);
        Engine.Step(Frame);
        Assert.Equal("1", Page("2"));
    }

    [Fact]
    public void SeasonUnlocksPerModeFloorPerModeAndDragLimits()
    {
        OpenMenu("");
        var view = Get("SeasonSelect");
        var sss = view.GetComponent<SeasonSelectScroll>();
        // At 99 levels only one season is open. A drag can't select season 2, no selection is
        // saved and the Season2 button does nothing.
        Progress(99, 0);
        Reopen(view);
        Assert.Equal(1, sss.SeasonsUnlocked);
        Assert.True(Get("SeasonCloud").activeSelf);
        Assert.True(Get("Season1Button").GetComponent<TweenRotation>().enabled);
        Drag(20);
        Assert.Equal(1, sss.SelectedSeason);
        Assert.False(PlayerPrefs.HasKey("MenuSelectedSeason"));
        Engine.Click(Get("Season2Button"));
        Assert.False(Get("Season2").activeSelf);

        // Right after a drag, neither the Season1 click nor a second drag has any effect. After
        // 1.5 s a drag selects season 2 again.
        Progress(100, 0);
        PlayerPrefs.SetInt("MenuSelectedSeason", 2);
        Reopen(view);
        Drag(-20);
        Engine.Click(Get("Season1Button"));
        Drag(20);
        Assert.Equal(1, sss.SelectedSeason);
        Assert.False(Get("Season1").activeSelf);
        Run(1.5f);
        Drag(20);
        Assert.Equal(2, sss.SelectedSeason);
        Engine.PressKey(KeyCode.Escape);
        Run(2 * Frame);
        Assert.True(Get("Main").activeSelf);
        Assert.False(view.activeSelf);

        // The survival selector keeps its own unlocks, music volume and saved choice. With 100 and
        // 0 done it still has one season, and with 100 and 20 it has two.
        var survival = Get("Survival");
        var ssss = survival.GetComponent<SeasonSelectScroll>();
        Reopen(survival);
        Assert.Equal(1, ssss.SeasonsUnlocked);
        Assert.Equal(0f, ssss.MainMusic.volume);
        Progress(100, 20);
        PlayerPrefs.SetInt("MenuSelectedSurvivalSeason", 2);
        Reopen(survival);
        Assert.Equal(2, ssss.SeasonsUnlocked);
        Assert.Equal(700f, Get("SurvivalCamera").transform.localPosition.y);
        // A further drag from season 2 stays at 2, and a drag back selects 1. This saves only the
        // survival choice and leaves the season choice at 2.
        Drag(10);
        Assert.Equal(2, ssss.SelectedSeason);
        Drag(-20);
        Assert.Equal(1, ssss.SelectedSeason);
        Assert.Equal(1, PlayerPrefs.GetInt("MenuSelectedSurvivalSeason"));
        Assert.Equal(2, PlayerPrefs.GetInt("MenuSelectedSeason"));
    }

    [Fact]
    public void SurvivalSelectShowsBestsHintsLockAndOpensAtKeyValue()
    {
        PlayerPrefs.SetInt("S1SurvivalHighscore", 345);
        OpenMenu("Survival");
        // A season without a saved best shows "0".
        Assert.Equal("345", Get("Best1").GetComponent<UILabel>().text);
        Assert.Equal("0", Get("Best2").GetComponent<UILabel>().text);

        var button = Get("S2Button");
        var text = button.transform.Find("Text").GetComponent<UILabel>();
        // At 19 season-2 levels the S2 button shows the lock at depth 45 and hides its sprite and
        // text for about 3 s, and SeasonId stays 0. At 20 the click sets SeasonId to 2.
        PlayerPrefs.SetInt("Season2LevelsCompleted", 19);
        LevelController.SeasonId = 0;
        Engine.Click(button);
        Assert.True(Get("S2Lock").activeSelf);
        Run(3 * Frame);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(0, LevelController.SeasonId);
        Assert.False(button.GetComponent<UI2DSprite>().enabled);
        Assert.False(text.enabled);
        Assert.Equal(45, Get("S2Lock").GetComponent<UITexture>().depth);
        Run(3f);
        Assert.False(Get("S2Lock").activeSelf);
        Assert.True(button.GetComponent<UI2DSprite>().enabled);
        Assert.True(text.enabled);

        PlayerPrefs.SetInt("Season2LevelsCompleted", 20);
        Engine.Click(button);
        Assert.Equal(2, LevelController.SeasonId);
    }

    [Fact]
    public void LevelSelectOpensOnProgressPageMarksLevelsPagesAndStartsOne()
    {
        // The page shown is max(1, ceil(done / 10)), so 14 done gives page 2. Each page is 1500
        // wide, so page 2 sits at x -1500.
        PlayerPrefs.SetInt("Season1LevelsCompleted", 14);
        OpenMenu("Season1");
        Engine.Step(Frame);
        Assert.Equal("2", Page());
        Assert.Equal(-1500f, Get("Levels").transform.localPosition.x);
        Assert.True(Get("LeftArrow").activeSelf);
        Assert.Equal("111", Image("1-10"));

        Engine.Click(Get("LeftArrow"));
        Run(1f);
        Assert.Equal("1", Page());
        Assert.Equal(0f, Get("Levels").transform.localPosition.x, 1);
        Assert.False(Get("LeftArrow").activeSelf);
        Assert.True(Get("RightArrow").activeSelf);

        // Escape returns to the selector, and entering the season again reopens on the progress
        // page, 2, not on page 1 where it was left.
        Engine.PressKey(KeyCode.Escape);
        Run(2 * Frame);
        Assert.True(Get("SeasonSelect").activeSelf);
        Assert.False(Get("Season1").activeSelf);
        Engine.Click(Get("Season1Button"));
        Engine.Step(Frame);
        Assert.Equal("2", Page());

        Scenes.RegisterLevelPrefabs();
        Engine.Click(Get("1-7"));
        Engine.Step(Frame);
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.Equal("1-7", GameController.LoadLevelName);
    }

    [Fact]
    public void LevelButtonsShowDoneNextLockedAndPagesFollowProgress()
    {
        Progress(4, 0);
        OpenMenu("Season1");
        Engine.Step(Frame);
        Assert.Equal("1", Page());
        // Done levels show "111", the next one "unlocked" and later ones "locked". Clicking a
        // locked button does nothing.
        Assert.Equal("111", Image("1-4"));
        Assert.Equal("unlocked", Image("1-5"));
        Assert.Equal("locked", Image("1-6"));
        Assert.Equal("levelbuttonlocked", Get("1-6").GetComponent<UITexture>().mainTexture.name);
        Engine.Click(Get("1-6"));
        // With no lives, starting a playable level opens the get-lives offer and stays in the
        // menu.
        LivesManager.Instance.Lives = 0;
        Engine.Click(Get("1-5"));
        Engine.Step(Frame);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Get("GetLivesVisible").activeSelf);

        // The pairs trace the page rule: 0 and 10 done give page 1, 11 gives 2 and 100 gives 10.
        foreach (var (done, page) in new[] { (0, "1"), (10, "1"), (11, "2"), (100, "10") })
        {
            Progress(done, 0);
            Engine.LoadScene("Menu");
            Run(2 * Frame);
            Assert.Equal(page, Page());
        }
        // On the last page the right arrow is hidden, and clicking it leaves page 10 at x -13500,
        // which is -(10 - 1) * 1500.
        Assert.False(Get("RightArrow").activeSelf);
        Assert.True(Get("LeftArrow").activeSelf);
        Engine.Click(Get("RightArrow"));
        Run(1f);
        Assert.Equal("10", Page());
        Assert.Equal(-13500f, Get("Levels").transform.localPosition.x, 1);

        // Season 2 uses its own suffixed page label and arrows: 15 done puts it on page 2, marking
        // 2-15 done and 2-16 next.
        Progress(100, 15);
        GameController.LoadMenuState = "Season2";
        Engine.LoadScene("Menu");
        Run(2 * Frame);
        Assert.Equal("2", Page("2"));
        Assert.Equal("111", Image("2-15"));
        Assert.Equal("unlocked", Image("2-16"));
        Assert.Equal("locked", Image("2-17"));
        Assert.False(Get("RightArrow2").activeSelf);
        Engine.Click(Get("LeftArrow2"));
        Run(1f);
        Assert.Equal("1", Page("2"));
        Assert.False(Get("LeftArrow2").activeSelf);
    }

    [Fact]
    public void HallOfFameCarouselToDungeonWhereAFullKeyFreesTheCharacter()
    {
        PlayerPrefs.SetString("S1Gifts", "10101");
        var hof = OpenHallOfFame();
        Assert.True(hof.MainMusic.isPlaying);
        Assert.Equal("halloffame", hof.MainMusic.clip.name);
        Assert.Equal("on", Pic("Dot0"));
        // Clicking Fame1 while the carousel is still moving opens nothing. After 0.6 s button 1 is
        // centred and Fame0 sits at x 1500.
        Engine.Click(Get("FameRight"));
        Engine.Click(Get("Fame1"));
        Assert.False(Get("Gallery").activeSelf);
        Run(0.6f);
        Assert.Equal(1, hof.SelectedButton);
        Assert.Equal("on", Pic("Dot1"));
        Assert.Equal(1500f, At("Fame0").x, 1);
        Assert.Equal(0f, At("Fame1").x, 1);

        // A second right move followed by a click on Fame0 opens the dungeon. The hall is hidden
        // and its music pitch drops to 0.
        Engine.Click(Get("FameRight"));
        Run(0.6f);
        Engine.Click(Get("Fame0"));
        Engine.Step(Frame);
        Assert.True(Get("Jail").activeSelf);
        Assert.False(hof.gameObject.activeSelf);
        Assert.Equal(0f, hof.MainMusic.pitch);
        Assert.True(Get("Part13").activeSelf);
        Assert.False(Get("Info1").activeSelf);
        // With S1Gifts "10101", the Key1 click frees character 1 and stores it. After 2.4 s the
        // grid, blind and shadow have moved, and only a second click opens the info.
        Engine.Click(Get("Key1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Character1"));
        Run(2.4f);
        Assert.Equal(250f, At("Grid1").y, 1);
        Assert.Equal(300f, At("BlindR1").x, 1);
        Assert.Equal(-250f, At("Shadow1").y, 1);
        Engine.Click(Get("Key1"));
        Assert.True(Get("Info1").activeSelf);
        Engine.Click(Get("Close1"));
        Assert.False(Get("Info1").activeSelf);

        // Escape leaves the dungeon and restores the hall music pitch to 1.
        Engine.PressKey(KeyCode.Escape);
        Run(2 * Frame);
        Assert.True(hof.gameObject.activeSelf);
        Assert.Equal(1f, hof.MainMusic.pitch);
    }

    [Fact]
    public void MissingKeyPartShowsLockedTabletAndFreedCharacterOpensInfoAtOnce()
    {
        PlayerPrefs.SetString("S1Gifts", "10101");
        PlayerPrefs.SetString("S2Gifts", "10110");
        PlayerPrefs.SetInt("Character1", 1);
        var hof = OpenHallOfFame();
        // Two left moves bring the selection back to button 0.
        Engine.Click(Get("FameLeft"));
        Run(0.6f);
        Engine.Click(Get("FameLeft"));
        Run(0.6f);
        Assert.Equal(0, hof.SelectedButton);
        Assert.Equal("on", Pic("Dot0"));
        Engine.Click(Get("Fame0"));
        Engine.Step(Frame);

        Assert.True(Get("Part22").activeSelf);
        Assert.False(Get("Part23").activeSelf);
        Assert.False(Get("Tablet2").activeSelf);
        // A key missing a part shows the locked tablet text for about 5 s. The grid stays and
        // Character2 is never saved.
        Engine.Click(Get("Key2"));
        Run(1f);
        Assert.True(Get("Tablet2").activeSelf);
        Assert.Equal(TextData.Data["%JAIL_LOCKED%_0"], Text("Tablet2Text"));
        Assert.False(Get("Info2").activeSelf);
        Assert.True(Get("Grid2").activeSelf);
        Assert.False(PlayerPrefs.HasKey("Character2"));
        Run(4.1f);
        Assert.False(Get("Tablet2").activeSelf);

        // A character freed earlier opens with grid and shadow hidden, and its key shows the info
        // at once.
        Assert.False(Get("Grid1").activeSelf);
        Assert.False(Get("Shadow1").activeSelf);
        Engine.Click(Get("Key1"));
        Assert.True(Get("Info1").activeSelf);
    }

    [Fact]
    public void DailyBonusRevealsPrizeThenPlaysOkFramesAndCoin()
    {
        OpenMenu();
        Get("DailyBonus").SetActive(true);
        var bonus = Get("DailyBonus").GetComponent<DailyBonusMain>();
        var item = Get("Prize").GetComponent<DailyBonusPrizeItem>();
        var prizeGo = bonus.Prizes[0];
        // The prize is still hidden at 0.2 s and growing by 0.5 s. By 1.5 s it is full size, with
        // the Ok button on frame 2, the coin on frame 2 at scale 1.2 and the rays near 30 degrees.
        // By 3.6 s the coin is on frame 1.
        Run(0.2f);
        Assert.False(prizeGo.activeSelf);
        Run(0.3f);
        Assert.True(prizeGo.activeSelf);
        Assert.InRange(prizeGo.transform.localScale.x, 0.05f, 0.5f);
        Assert.Null(bonus.OkButton.nextSprite);
        Run(1f);
        Assert.Equal(1f, prizeGo.transform.localScale.x);
        Assert.Same(bonus.OkButtonSprites[2], bonus.OkButton.nextSprite);
        Assert.Same(item.CoinAnimationSprites[2], item.Coin.nextSprite);
        Assert.Equal(1.2f, item.Coin.transform.localScale.x, 3);
        Assert.InRange(item.Rays.localEulerAngles.z, 28f, 32f);
        Run(2.1f);
        Assert.Same(item.CoinAnimationSprites[1], item.Coin.nextSprite);
    }

    [Fact]
    public void ScreenFitSetsRootHeightAndPopupScaleAndRechecksOnResume()
    {
        Engine.SetScreen(2340, 1080);
        OpenMenu();
        var root = Get("UIRoot").GetComponent<UIRoot>();
        Assert.Equal(580, root.manualHeight);
        Assert.Equal(0.8f, Get("Popups").transform.localScale.x, 3);
        // Changing the screen and pausing keeps the old fit. The fit is recomputed on resume.
        Engine.SetScreen(1024, 768);
        Engine.PauseApp(true);
        Assert.Equal(580, root.manualHeight);
        // Each row gives a size and the root height and popup scale it must produce. 4:3 gives
        // 960, 16:9 gives 720, 1800x1000 gives 580 at 0.8, and 3:1 or wider gives 500 at 0.65.
        foreach (var (w, h, height, scale) in new[] { (1024, 768, 960, 1f), (1440, 960, 850, 1f), (1280, 800, 800, 1f), (1920, 1080, 720, 1f),
            (1800, 1000, 580, 0.8f), (3000, 1000, 500, 0.65f), (7000, 1000, 500, 0.65f) })
        {
            Engine.SetScreen(w, h);
            Engine.PauseApp(false);
            Assert.Equal(height, root.manualHeight);
            Assert.Equal(scale, Get("Popups").transform.localScale.x, 3);
        }
    }

    [Fact]
    public void LivesPanelCountsDownAndTheOfferGivesALifeForAnAdButNotForAnUnpaidPurchase()
    {
        OpenMenu();
        var panel = Get("LivesPanel").GetComponent<UILivesPanel>();
        Assert.Equal("10", Text("LivesCount"));
        // With all 10 lives the repair timer is hidden and the add button is disabled, so clicking
        // it opens no offer.
        Assert.False(Get("Repair").activeSelf);
        Assert.False(panel.AddButton.isEnabled);
        Engine.Click(Get("AddLives"));
        Assert.False(Get("GetLivesVisible").activeSelf);
        // Spending all lives starts an 1800 s timer. After about 60 s the panel shows 0 lives and
        // 29:00.
        for (int i = 0; i < 10; i++) LivesManager.Instance.Lives -= 1;
        Assert.Equal(1800, PlayerPrefs.GetInt("lastTimerTime"));
        Engine.Run(59.5f, 0.5f);
        Assert.Equal("0", Text("LivesCount"));
        Assert.True(Get("Repair").activeSelf);
        Assert.Equal("29:00", Text("RepairTime"));
        Assert.True(panel.AddButton.isEnabled);

        Engine.Click(Get("AddLives"));
        Assert.True(Get("GetLivesVisible").activeSelf);
        Assert.Equal("x0", Text("GetLivesCount"));
        Assert.True(Get("WatchAdsButton").activeSelf);
        var purchases = StoreStandIn.Purchases.Count;
        // The purchase is recorded but unpaid, so lives stay at 0 and the offer stays open.
        Engine.Click(Get("BuyLivesButton"));
        Run(0.1f);
        Assert.Equal("lives_pack", StoreStandIn.Purchases.Last());
        Assert.Equal(purchases + 1, StoreStandIn.Purchases.Count);
        Assert.Equal(0, LivesManager.Instance.Lives);
        Assert.True(Get("GetLivesVisible").activeSelf);
        Engine.Click(Get("CloseLivesButton"));
        Assert.False(Get("GetLivesVisible").activeSelf);
        Engine.Click(Get("AddLives"));
        // A rewarded video grants one life, closes the offer and updates the count to 1.
        Engine.Click(Get("WatchAdsButton"));
        Engine.Step(Frame);
        Assert.Equal("rewardedVideo", Advertisement.Shows.Last());
        Assert.Equal(1, LivesManager.Instance.Lives);
        Assert.False(Get("GetLivesVisible").activeSelf);
        Assert.Equal("1", Text("LivesCount"));
    }

    [Fact]
    public void AchievementGalleryPagesZoomsFlipsAndSwipesCards()
    {
        OpenHallOfFame();
        // Marking achievement 0 as unlocked gives it tile texture "0", while tile 3 shows "3s".
        AchievementController.AProgress[0] = -1;
        Engine.Click(Get("FameRight"));
        Run(0.6f);
        Engine.Click(Get("Fame1"));
        Engine.Step(Frame);
        var asm = Get("Gallery").GetComponent<AchievementsScreenMain>();
        Assert.Equal("1", Text("GalleryPage"));
        // PageLeft from page 1 shows Page1, labelled 2. PageRight brings back page 1.
        Engine.Click(Get("PageLeft"));
        Run(0.6f);
        Assert.True(Get("Page1").activeSelf);
        Assert.False(Get("Page0").activeSelf);
        Assert.Equal("2", Text("GalleryPage"));
        Engine.Click(Get("PageRight"));
        Run(0.6f);
        Assert.Equal("1", Text("GalleryPage"));
        Assert.Equal("0", Pic("Tile0"));
        Assert.Equal("3s", Pic("Tile3"));

        // Zooming achievement 0 hides the pages and indicator and centres Card0 at scale 1. A
        // click flips it to the back with progress 1/1 and the description.
        Engine.Click(asm.Achievements[0]);
        Run(1.1f);
        Assert.False(Get("GalleryPageIndicator").activeSelf);
        Assert.False(Get("Page0").activeSelf);
        Assert.Equal(Vector3.zero, At("Card0"));
        Assert.Equal(new Vector3(1, 1), Get("Card0").transform.localScale);
        Assert.Equal("0", Pic("Image0"));
        Engine.Click(Get("Card0"));
        Run(0.6f);
        Assert.Equal("CardBack", Pic("Card0"));
        Assert.True(Get("Progress0").GetComponent<UILabel>().enabled);
        Assert.Equal("1/1", Text("Progress0"));
        Assert.Equal(TextData.Data["%A0_DESCRIPTION%_0"], Text("Description0"));

        // Dragging 40 px to the right moves the zoom from achievement 0 to 9. Card0 leaves to x
        // 1500, and Card1 comes to the centre showing 9 with progress 0/1.
        Engine.MouseDown(new Vector2(900, 500));
        Engine.Step(Frame);
        Engine.MouseMove(new Vector2(940, 500));
        Run(0.6f);
        Engine.MouseUp();
        Assert.Equal(9, asm.SelectedAchievement);
        Assert.Equal(new Vector3(1500, 0), At("Card0"));
        Assert.Equal(Vector3.zero, At("Card1"));
        Assert.Equal("9s", Pic("Image1"));
        Assert.Equal("0/1", Text("Progress1"));
        Engine.Click(Get("Card1"));
        Run(0.6f);
        // Unzoom after the flip returns to page 2. Card1 goes back to tile 9's position, front
        // side up with its image shown.
        Engine.Click(Get("Unzoom"));
        Run(0.8f);
        Assert.False(Get("ZoomDialog").activeSelf);
        Assert.True(Get("Page1").activeSelf);
        Assert.Equal("2", Text("GalleryPage"));
        Assert.Equal(asm.Achievements[9].transform.localPosition, At("Card1"));
        Assert.Equal("CardFront", Pic("Card1"));
        Assert.True(Get("Image1").GetComponent<UITexture>().enabled);
        Engine.Click(Get("GalleryBack"));
        Assert.True(Get("HallOfFame").activeSelf);
    }
}
