using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;
using static Scenes;

public class SelectTests : GameTest
{
    static void Drag(float dy)
    {
        Engine.MouseDown(new Vector2(500, 500));
        Engine.Step(Frame);
        Engine.MouseMove(new Vector2(500, 500 + dy));
        Engine.Step(Frame);
        Engine.MouseUp();
        Engine.Step(Frame);
    }

    static void Progress(int s1, int s2)
    {
        GameController.S1LevelsCompleted = s1;
        GameController.S2LevelsCompleted = s2;
        PlayerPrefs.SetInt("Season1LevelsCompleted", s1);
        PlayerPrefs.SetInt("Season2LevelsCompleted", s2);
    }

    static void Reopen(GameObject view)
    {
        view.SetActive(false);
        view.SetActive(true);
        Engine.Step(Frame);
    }

    static Sprite[] Sprites(params string[] names) { return System.Array.ConvertAll(names, Resources.Load<Sprite>); }
    static string Image(string level) { return Get(level).transform.Find("Image").GetComponent<UITexture>().mainTexture.name; }
    static Vector3 At(string name) { return Get(name).transform.localPosition; }
    static string Text(string name) { return Get(name).GetComponent<UILabel>().text; }
    static string Pic(string name) { return Get(name).GetComponent<UITexture>().mainTexture.name; }
    static string Page() { return Get("PageNumber").GetComponent<UILabel>().text; }

    [Fact]
    public void SeasonSelectDragStepsFloorWithCameraKingAndRopeAndSavesIt()
    {
        PlayerPrefs.SetInt("Season1LevelsCompleted", 100);
        OpenMenu("SeasonSelect");
        Engine.Step(Frame);
        var sss = Get("SeasonSelect").GetComponent<SeasonSelectScroll>();
        var music = sss.MainMusic;
        Assert.Equal(2, sss.SeasonsUnlocked);
        Assert.False(Get("Cloud1").activeSelf);
        Assert.Equal(0.25f, music.volume);

        Drag(20);
        Assert.Equal(2, sss.SelectedSeason);
        Assert.Equal(2, PlayerPrefs.GetInt("MenuSelectedSeason"));
        Run(1.5f);
        Assert.Equal(700f, Get("SeasonCamera").transform.localPosition.y, 1);
        Assert.Equal(500f, Get("SeasonKing").transform.localPosition.y, 1);
        Assert.NotNull(Get("Rope").GetComponent<UI2DSprite>().nextSprite);

        Engine.Click(Get("Season1Button"));
        Assert.True(Get("Season1").activeSelf);
        Assert.False(Get("SeasonSelect").activeSelf);
        Assert.Equal(1f, music.volume);
    }

    [Fact]
    public void SeasonUnlocksPerModeFloorPerModeAndDragLimits()
    {
        OpenMenu("");
        var view = Get("SeasonSelect");
        var sss = view.GetComponent<SeasonSelectScroll>();
        Progress(99, 0);
        Reopen(view);
        Assert.Equal(1, sss.SeasonsUnlocked);
        Assert.True(Get("Cloud1").activeSelf);
        Assert.True(Get("Season1Button").GetComponent<TweenRotation>().enabled);
        Drag(20);
        Assert.Equal(1, sss.SelectedSeason);
        Assert.False(PlayerPrefs.HasKey("MenuSelectedSeason"));

        Progress(100, 0);
        sss.SurvivalMode = true;
        Reopen(view);
        Assert.Equal(1, sss.SeasonsUnlocked);
        Assert.Equal(0f, sss.MainMusic.volume);

        Progress(100, 20);
        PlayerPrefs.SetInt("MenuSelectedSurvivalSeason", 2);
        Reopen(view);
        Assert.Equal(2, sss.SeasonsUnlocked);
        Assert.Equal(700f, Get("SeasonCamera").transform.localPosition.y);
        Drag(10);
        Assert.Equal(2, sss.SelectedSeason);
        Drag(-20);
        Assert.Equal(1, sss.SelectedSeason);
        Assert.Equal(1, PlayerPrefs.GetInt("MenuSelectedSurvivalSeason"));
        Assert.False(PlayerPrefs.HasKey("MenuSelectedSeason"));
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
    }

    [Fact]
    public void SurvivalSelectShowsBestsHintsLockAndOpensAtKeyValue()
    {
        OpenMenu("");
        Engine.RegisterScene("SurvivalMode", () => Scenes.Obj("Run"));
        GameObject view = null, button = null, hint = null;
        PlayerPrefs.SetInt("S1SurvivalHighscore", 345);
        Engine.Build(() =>
        {
            view = Scenes.Obj("SurvivalSelect", null, false);
            var menu = view.AddComponent<SurvivalSeasonSelectMenuMain>();
            menu.Season1Score = Scenes.Obj("Best1", view).AddComponent<UILabel>();
            menu.Season2Score = Scenes.Obj("Best2", view).AddComponent<UILabel>();
            button = Scenes.Obj("S2Button", view);
            button.AddComponent<UI2DSprite>().depth = 5;
            Scenes.Obj("Text", button).AddComponent<UILabel>();
            var select = button.AddComponent<SurvivalSeasonSelect>();
            select.SeasonId = 2;
            select.TargetKey = "Season2LevelsCompleted";
            select.TargetKeyValue = 20;
            hint = Scenes.Obj("Lock", button, false);
            hint.AddComponent<UITexture>();
            hint.AddComponent<MenuSurvivalLock>();
        });
        view.SetActive(true);
        Assert.Equal("345", Get("Best1").GetComponent<UILabel>().text);
        Assert.Equal("0", Get("Best2").GetComponent<UILabel>().text);

        PlayerPrefs.SetInt("Season2LevelsCompleted", 19);
        Engine.Click(button);
        hint.SetActive(true);
        Run(3 * Frame);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.False(button.GetComponent<UI2DSprite>().enabled);
        Assert.False(Get("Text").GetComponent<UILabel>().enabled);
        Assert.Equal(45, hint.GetComponent<UITexture>().depth);
        Run(3f);
        Assert.False(hint.activeSelf);
        Assert.True(button.GetComponent<UI2DSprite>().enabled);
        Assert.True(Get("Text").GetComponent<UILabel>().enabled);

        PlayerPrefs.SetInt("Season2LevelsCompleted", 20);
        Engine.Click(button);
        Engine.Step(Frame);
        Assert.Equal("SurvivalMode", Application.loadedLevelName);
        Assert.Equal(2, LevelController.SeasonId);
    }

    [Fact]
    public void LevelSelectOpensOnProgressPageMarksLevelsPagesAndStartsOne()
    {
        PlayerPrefs.SetInt("Season1LevelsCompleted", 14);
        OpenMenu("Season1");
        Engine.Step(Frame);
        Assert.Equal("2", Page());
        Assert.Equal(-1500f, Get("Levels").transform.localPosition.x);
        Assert.True(Get("LeftArrow").activeSelf);
        Assert.Equal("111", Image("1-10"));

        Get("Levels").GetComponent<LevelScroll>().MoveLeft();
        Run(1f);
        Assert.Equal("1", Page());
        Assert.Equal(0f, Get("Levels").transform.localPosition.x, 1);
        Assert.False(Get("LeftArrow").activeSelf);
        Assert.True(Get("RightArrow").activeSelf);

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
        Assert.Equal("111", Image("1-4"));
        Assert.Equal("unlocked", Image("1-5"));
        Assert.Equal("locked", Image("1-6"));
        Assert.Equal("levelbuttonlocked", Get("1-6").GetComponent<UITexture>().mainTexture.name);
        Engine.Click(Get("1-6"));
        LivesManager.Instance.Lives = 0;
        Engine.Click(Get("1-5"));
        Engine.Step(Frame);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Get("GetLivesVisible").activeSelf);

        foreach (var (done, page) in new[] { (0, "1"), (10, "1"), (11, "2"), (100, "10") })
        {
            Progress(done, 0);
            Engine.LoadScene("Menu");
            Run(2 * Frame);
            Assert.Equal(page, Page());
        }
        Assert.False(Get("RightArrow").activeSelf);
        Assert.True(Get("LeftArrow").activeSelf);
        Get("Levels").GetComponent<LevelScroll>().MoveRight();
        Run(1f);
        Assert.Equal("10", Page());
        Assert.Equal(-13500f, Get("Levels").transform.localPosition.x, 1);

        Progress(100, 15);
        Engine.Build(() =>
        {
            var scroll = Scenes.Obj("Levels2", Get("Season1")).AddComponent<LevelScroll>();
            scroll.Season = 2;
            scroll.Tp = Scenes.Tween<TweenPosition>(scroll.gameObject);
            scroll.Positions = new[] { Vector3.zero, new Vector3(-1500, 0) };
            scroll.Indicator = Get("PageIndicator").GetComponent<ScrollIndicator>();
            scroll.RightButton = Get("RightArrow");
            scroll.LeftButton = Get("LeftArrow");
            foreach (var l in new[] { "2-15", "2-16", "2-17" })
            {
                Scenes.Obj("Image", Scenes.Obj(l, scroll.gameObject)).AddComponent<UITexture>();
                Get(l).AddComponent<UITexture>();
                Get(l).AddComponent<LevelSelectButton>();
            }
        });
        Engine.Step(Frame);
        Assert.Equal("2", Page());
        Assert.Equal("111", Image("2-15"));
        Assert.Equal("unlocked", Image("2-16"));
        Assert.Equal("locked", Image("2-17"));
    }

    static HallOfFameMain HallOfFame()
    {
        HallOfFameMain hof = null;
        Engine.Build(() =>
        {
            var music = Scenes.Obj("Music").AddComponent<AudioSource>();
            music.clip = Resources.Load<AudioClip>("Sound/Music/menu");
            hof = Scenes.Obj("HallOfFame").AddComponent<HallOfFameMain>();
            hof.MainScreen = Get("Main");
            hof.MainMusic = music;
            var dots = hof.ScrollIndicatorScript = Scenes.Obj("Dots", hof.gameObject).AddComponent<ScrollIndicator2>();
            dots.Activated = Resources.Load<Texture2D>("on");
            dots.Deactivated = Resources.Load<Texture2D>("off");
            dots.Indicators = new[] { Scenes.Obj("Dot0", dots.gameObject).AddComponent<UITexture>(), Scenes.Obj("Dot1", dots.gameObject).AddComponent<UITexture>() };
            var jail = Scenes.Obj("Jail", null, false);
            var init = jail.AddComponent<JailInit>();
            init.HallOfFameView = hof.gameObject;
            init.MainMusic = music;
            hof.Buttons = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                hof.Buttons[i] = Scenes.Obj("Fame" + i, hof.gameObject);
                Scenes.Tween<TweenPosition>(hof.Buttons[i]).duration = 0.5f;
                var b = hof.Buttons[i].AddComponent<HallOfFameButton>();
                b.Hofm = hof;
                b.Deactivate = hof.gameObject;
                b.Activate = jail;
                var c = Scenes.Obj("Char" + i, jail).AddComponent<JailCharacter>();
                c.CharacterID = "Character" + i;
                c.Shadow = Scenes.Obj("Shadow" + i, c.gameObject);
                c.Blind = Scenes.Obj("Blind" + i, c.gameObject);
                c.BlindLeft = Scenes.Obj("BlindL" + i, c.gameObject);
                c.BlindRight = Scenes.Obj("BlindR" + i, c.gameObject);
                c.Grid = Scenes.Obj("Grid" + i, c.gameObject);
                var k = Scenes.Obj("Key" + i, jail).AddComponent<KeyClick>();
                k.Jc = c;
                k.SaveKey = "S" + (i + 1) + "Gifts";
                k.KeyPart1 = Scenes.Obj("Part" + i + "1", k.gameObject);
                k.KeyPart2 = Scenes.Obj("Part" + i + "2", k.gameObject);
                k.KeyPart3 = Scenes.Obj("Part" + i + "3", k.gameObject);
                k.KeyPart2Id = 2;
                k.KeyPart3Id = 4;
                k.LockedTablet = Scenes.Obj("Tablet" + i, jail);
                k.CharacterInfo = Scenes.Obj("Info" + i, jail);
                Scenes.Obj("Close" + i, k.CharacterInfo).AddComponent<JailInfoClose>();
            }
        });
        Engine.Step(Frame);
        return hof;
    }

    [Fact]
    public void HallOfFameCarouselToDungeonWhereAFullKeyFreesTheCharacter()
    {
        PlayerPrefs.SetString("S1Gifts", "10101");
        OpenMenu("");
        var hof = HallOfFame();
        Assert.True(hof.MainMusic.isPlaying);
        Assert.Equal("halloffame", hof.MainMusic.clip.name);
        Assert.Equal("on", Get("Dot0").GetComponent<UITexture>().mainTexture.name);
        hof.MoveRight();
        Engine.Click(Get("Fame1"));
        Assert.False(Get("Jail").activeSelf);
        Run(0.6f);
        Assert.Equal(1, hof.SelectedButton);
        Assert.Equal("on", Get("Dot1").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal(1500f, Get("Fame0").transform.localPosition.x, 1);
        Assert.Equal(0f, Get("Fame1").transform.localPosition.x, 1);

        Engine.Click(Get("Fame1"));
        Engine.Step(Frame);
        Assert.True(Get("Jail").activeSelf);
        Assert.False(hof.gameObject.activeSelf);
        Assert.Equal(0f, hof.MainMusic.pitch);
        Assert.True(Get("Part03").activeSelf);
        Assert.False(Get("Info0").activeSelf);
        Engine.Click(Get("Key0"));
        Assert.Equal(1, PlayerPrefs.GetInt("Character0"));
        Run(2.4f);
        Assert.Equal(250f, Get("Grid0").transform.localPosition.y, 1);
        Assert.Equal(300f, Get("BlindR0").transform.localPosition.x, 1);
        Assert.Equal(-250f, Get("Shadow0").transform.localPosition.y, 1);
        Engine.Click(Get("Key0"));
        Assert.True(Get("Info0").activeSelf);
        Engine.Click(Get("Close0"));
        Assert.False(Get("Info0").activeSelf);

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
        PlayerPrefs.SetInt("Character0", 1);
        OpenMenu("");
        var hof = HallOfFame();
        hof.MoveLeft();
        Run(0.6f);
        hof.MoveLeft();
        Run(0.6f);
        Assert.Equal(0, hof.SelectedButton);
        Assert.Equal("on", Get("Dot0").GetComponent<UITexture>().mainTexture.name);
        Engine.Click(Get("Fame0"));
        Engine.Step(Frame);

        Assert.True(Get("Part12").activeSelf);
        Assert.False(Get("Part13").activeSelf);
        Assert.False(Get("Tablet1").activeSelf);
        Engine.Click(Get("Key1"));
        Run(1f);
        Assert.True(Get("Tablet1").activeSelf);
        Assert.False(Get("Info1").activeSelf);
        Assert.True(Get("Grid1").activeSelf);
        Assert.False(PlayerPrefs.HasKey("Character1"));
        Run(4.1f);
        Assert.False(Get("Tablet1").activeSelf);

        Assert.False(Get("Grid0").activeSelf);
        Assert.False(Get("Shadow0").activeSelf);
        Engine.Click(Get("Key0"));
        Assert.True(Get("Info0").activeSelf);
    }

    [Fact]
    public void DailyBonusRevealsPrizeThenPlaysOkFramesAndCoin()
    {
        DailyBonusMain bonus = null;
        DailyBonusPrizeItem item = null;
        Engine.Build(() =>
        {
            bonus = Scenes.Obj("DailyBonus").AddComponent<DailyBonusMain>();
            bonus.OkButton = Scenes.Obj("Ok", bonus.gameObject).AddComponent<UI2DSprite>();
            bonus.OkButtonSprites = Sprites("ok0", "ok1", "ok2");
            var prize = Scenes.Obj("Prize", bonus.gameObject, false);
            Scenes.Tween<TweenScale>(prize).from = Vector3.zero;
            bonus.Prizes = new[] { prize };
            item = prize.AddComponent<DailyBonusPrizeItem>();
            item.Rays = Scenes.Obj("Rays", prize).transform;
            item.Coin = Scenes.Obj("Coin", prize).AddComponent<UI2DSprite>();
            item.CoinB = Scenes.Tween<TweenScale>(item.Coin.gameObject);
            item.CoinB.to = Vector3.one * 1.2f;
            item.CoinAnimationSprites = Sprites("c0", "c1", "c2");
        });
        var prizeGo = bonus.Prizes[0];
        Run(0.2f);
        Assert.False(prizeGo.activeSelf);
        Run(0.3f);
        Assert.True(prizeGo.activeSelf);
        Assert.InRange(prizeGo.transform.localScale.x, 0.05f, 0.5f);
        Assert.Null(bonus.OkButton.nextSprite);
        Run(1f);
        Assert.Equal(1f, prizeGo.transform.localScale.x);
        Assert.Equal("ok2", bonus.OkButton.nextSprite.name);
        Assert.Equal("c2", item.Coin.nextSprite.name);
        Assert.Equal(1.2f, item.Coin.transform.localScale.x, 3);
        Assert.InRange(item.Rays.localEulerAngles.z, 28f, 32f);
        Run(2.1f);
        Assert.Equal("c1", item.Coin.nextSprite.name);
    }

    static UIRoot ScreenRoot()
    {
        UIRoot root = null;
        Engine.Build(() =>
        {
            root = Scenes.Obj("UIRoot").AddComponent<UIRoot>();
            root.gameObject.AddComponent<UIRootScale>().Root = root;
            Scenes.Obj("Popup", root.gameObject).AddComponent<PopupScaler>();
        });
        Engine.Step(Frame);
        return root;
    }

    [Fact]
    public void ScreenFitSetsRootHeightAndPopupScaleAndRechecksOnResume()
    {
        Engine.SetScreen(2340, 1080);
        var root = ScreenRoot();
        Assert.Equal(580, root.manualHeight);
        Assert.Equal(0.8f, Get("Popup").transform.localScale.x, 3);
        Engine.SetScreen(1024, 768);
        Engine.PauseApp(true);
        Assert.Equal(580, root.manualHeight);
        Engine.PauseApp(false);
        Assert.Equal(960, root.manualHeight);
        Assert.Equal(1f, Get("Popup").transform.localScale.x, 3);
    }

    [Fact]
    public void ScreenBandsPickRootHeightsAndPopupScales()
    {
        var root = ScreenRoot();
        foreach (var (w, h, height, scale) in new[] { (1440, 960, 850, 1f), (1280, 800, 800, 1f), (1920, 1080, 720, 1f),
            (1800, 1000, 580, 0.8f), (3000, 1000, 500, 0.65f), (7000, 1000, 500, 0.65f), (1024, 768, 960, 1f) })
        {
            Engine.SetScreen(w, h);
            Engine.PauseApp(false);
            Assert.Equal(height, root.manualHeight);
            Assert.Equal(scale, Get("Popup").transform.localScale.x, 3);
        }
    }

    [Fact]
    public void LivesPanelCountsDownAndTheOfferGivesALifeForAnAdButNotForAnUnpaidPurchase()
    {
        OpenMenu();
        UILivesPanel panel = null;
        Engine.Build(() =>
        {
            panel = Obj("LivesPanel").AddComponent<UILivesPanel>();
            panel.LivesCount = Obj("LivesCount", panel.gameObject).AddComponent<UILabel>();
            panel.RepairContainer = Obj("Repair", panel.gameObject);
            panel.RepairTime = Obj("RepairTime", panel.RepairContainer).AddComponent<UILabel>();
            panel.AddButton = Obj("AddLives", panel.gameObject).AddComponent<UIButton>();
        });
        Engine.Step(Frame);
        Assert.Equal("10", Text("LivesCount"));
        Assert.False(Get("Repair").activeSelf);
        Assert.False(panel.AddButton.isEnabled);
        for (int i = 0; i < 10; i++) LivesManager.Instance.Lives -= 1;
        Assert.Equal(1800, PlayerPrefs.GetInt("lastTimerTime"));
        Engine.Run(59.5f, 0.5f);
        Assert.Equal("0", Text("LivesCount"));
        Assert.True(Get("Repair").activeSelf);
        Assert.Equal("29:00", Text("RepairTime"));
        Assert.True(panel.AddButton.isEnabled);

        panel.OnAddLivesButtonClick();
        var popup = Get("GetLivesPopup").GetComponent<UIGetLivesPopup>();
        Assert.True(Get("GetLivesVisible").activeSelf);
        Assert.Equal("x0", Text("GetLivesCount"));
        Assert.True(Get("WatchAdsButton").activeSelf);
        var purchases = StoreStandIn.Purchases.Count;
        popup.OnBuyButtonClick();
        Run(0.1f);
        Assert.Equal("lives_pack", StoreStandIn.Purchases.Last());
        Assert.Equal(purchases + 1, StoreStandIn.Purchases.Count);
        Assert.Equal(0, LivesManager.Instance.Lives);
        Assert.True(Get("GetLivesVisible").activeSelf);
        popup.OnAdsButtonClick();
        Engine.Step(Frame);
        Assert.Equal("rewardedVideo", Advertisement.Shows.Last());
        Assert.Equal(1, LivesManager.Instance.Lives);
        Assert.False(Get("GetLivesVisible").activeSelf);
        Assert.Equal("1", Text("LivesCount"));
    }

    [Fact]
    public void AchievementGalleryPagesZoomsFlipsAndSwipesCards()
    {
        OpenMenu();
        AchievementController.AProgress[0] = -1;
        AchievementsScreenMain asm = null;
        Engine.Build(() =>
        {
            var root = Obj("Gallery", null, false);
            asm = root.AddComponent<AchievementsScreenMain>();
            asm.Page = Obj("PageNumber", Obj("PageIndicator", root).AddComponent<UIWidget>().gameObject).AddComponent<UILabel>();
            var zoom = asm.ZoomDialog = Obj("ZoomDialog", root, false);
            (asm.Asz = zoom.AddComponent<AchievementsScreenZoom>()).Asm = asm;
            var unzoom = Obj("Unzoom", zoom).AddComponent<AchievementsScreenUnzoom>();
            unzoom.Asm = asm;
            unzoom.Asz = asm.Asz;
            asm.Pages = new GameObject[2];
            asm.Achievements = new GameObject[10];
            for (int p = 0; p < 2; p++)
            {
                var page = asm.Pages[p] = Obj("Page" + p, root, p == 0);
                page.AddComponent<UIWidget>();
                Tween<TweenPosition>(page);
                Tween<TweenAlpha>(page);
                page.AddComponent<AchievementsScreenPage>();
                var arrow = Obj("Arrow" + p, root).AddComponent<AchievementsScreenPageButton>();
                arrow.Asm = asm;
                arrow.Direction = p * 2 - 1;
            }
            for (int i = 0; i < 10; i++)
            {
                var tile = asm.Achievements[i] = Obj(i.ToString(), asm.Pages[i / 8]);
                tile.transform.localPosition = new Vector3(i % 4 * 200 - 300, i % 8 / 4 * -200 + 100);
                Obj("Tile" + i, tile).AddComponent<UITexture>();
                var click = tile.AddComponent<AchievementsScreenAClick>();
                click.Asm = asm;
                click.Zoom = zoom;
                click.ThisWidget = asm.Pages[i / 8];
            }
            for (int c = 0; c < 2; c++)
            {
                var card = Obj("Card" + c, root);
                card.AddComponent<UITexture>();
                Tween<TweenPosition>(card).duration = 0.5f;
                Tween<TweenScale>(card);
                Tween<TweenRotation>(card);
                var pic = card.AddComponent<AchievementsScreenZoomedPic>();
                pic.Asm = asm;
                pic.Front = Resources.Load<Texture2D>("UI/CardFront");
                pic.Back = Resources.Load<Texture2D>("UI/CardBack");
                pic.AchievementImage = Obj("Image" + c, card).AddComponent<UITexture>();
                pic.AchievementTitle = Obj("Title" + c, card).AddComponent<UILabel>();
                pic.AchievementDescription = Obj("Description" + c, card).AddComponent<UILabel>();
                pic.AchievementProgress = Obj("Progress" + c, card).AddComponent<UILabel>();
                pic.LinkedPic = Get("Card0");
                Get("Card0").GetComponent<AchievementsScreenZoomedPic>().LinkedPic = card;
            }
            asm.SelectedZoomedObj = Get("Card0");
        });
        Get("Gallery").SetActive(true);
        Engine.Step(Frame);
        Assert.Equal("1", Text("PageNumber"));
        Engine.Click(Get("Arrow0"));
        Run(0.6f);
        Assert.True(Get("Page1").activeSelf);
        Assert.False(Get("Page0").activeSelf);
        Assert.Equal("2", Text("PageNumber"));
        Engine.Click(Get("Arrow1"));
        Run(0.6f);
        Assert.Equal("1", Text("PageNumber"));
        Assert.Equal("0", Pic("Tile0"));
        Assert.Equal("3s", Pic("Tile3"));

        Engine.Click(Get("0"));
        Run(1.1f);
        Assert.False(Get("PageIndicator").activeSelf);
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
        Engine.Click(Get("Unzoom"));
        Run(0.8f);
        Assert.False(Get("ZoomDialog").activeSelf);
        Assert.True(Get("Page1").activeSelf);
        Assert.Equal("2", Text("PageNumber"));
        Assert.Equal(At("9"), At("Card1"));
        Assert.Equal("CardFront", Pic("Card1"));
        Assert.True(Get("Image1").GetComponent<UITexture>().enabled);
    }
}
