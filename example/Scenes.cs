using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part that scene files play in Unity: builds each scene the run visits in code, with
/// the objects and components its scripts look up or are wired to, and the prefabs its level needs.
/// </summary>
public static class Scenes
{
    /// <summary>Every object built, by name (the last one of a name wins).</summary>
    public static readonly Dictionary<string, GameObject> Built = new Dictionary<string, GameObject>();

    public static void Register()
    {
        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("MenuLoadScreen", BuildMenuLoadScreen);
        Engine.RegisterScene("Menu", BuildMenu);
        Engine.RegisterScene("Level", BuildLevel);
        Engine.RegisterScene("SurvivalMode", () => BuildLevel(true));
    }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // With worldPositionStays false, the child keeps its local zero and sits at its parent's
        // origin.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Components added to an object that starts inactive run no Awake or Start until it is
        // activated.
        go.SetActive(active);
        // Names repeat, within a scene and across scenes: "Camera", "Text", and "1"/"2", which the
        // menu slots, both seasons' floors and the gallery tiles all use. A lookup by such a name
        // finds only the last one built. Nothing in this class removes entries, so objects of
        // earlier scenes stay listed.
        Built[name] = go;
        return go;
    }

    /// <summary>A tweener as a scene holds it: waiting, until a script plays it.</summary>
    public static T Tween<T>(GameObject go) where T : UITweener
    {
        var t = go.AddComponent<T>();
        t.enabled = false;
        return t;
    }

    /// <summary>
    /// Resources.Load returns null when nothing is at the path.
    /// </summary>
    public static GameObject Asset(string path) { return Resources.Load<GameObject>(path); }

    static T Label<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static void BuildSplash()
    {
        Obj("SplashScreen").AddComponent<SplashScreen>();
        // Starts inactive, so the managers under it stay asleep until it is activated. Beldedor is
        // handed it.
        var container = Obj("Container", null, false);
        Obj("LivesManager", container).AddComponent<LivesManager>();
        Obj("AchievementController", container).AddComponent<AchievementController>();
        Obj("AdsManager", container).AddComponent<AdsManager>();
        Obj("IapManager", container).AddComponent<IapManager>();
        Obj("JSCallback", container).AddComponent<JSCallback>();

        var popup = Obj("GetLivesPopup", container).AddComponent<UIGetLivesPopup>();
        popup.visibleObject = Obj("GetLivesVisible", popup.gameObject, false);
        popup.livesCount = Label<UILabel>("GetLivesCount", popup.visibleObject);
        // The popup keeps the button's object, not its UIButton.
        popup.watchAdsButton = Button("WatchAdsButton", popup.visibleObject, popup.OnAdsButtonClick).gameObject;
        Button("BuyLivesButton", popup.visibleObject, popup.OnBuyButtonClick);
        Button("CloseLivesButton", popup.visibleObject, popup.OnCloseButtonClick);
        popup.camera = Obj("PopupCamera", popup.gameObject);

        var beldedor = Obj("Beldedor").AddComponent<Beldedor>();
        beldedor.BuildNumber = "1.0.0";
        beldedor.Container = container;
    }

    static void BuildMenuLoadScreen()
    {
        Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
        var screen = Obj("MenuLoadScreen").AddComponent<MenuLoadScreen>();
        // King is a transform, and its animator goes on the same object.
        screen.King = Obj("LoadKing", screen.gameObject).transform;
        screen.KingAnimator = screen.King.gameObject.AddComponent<Animator>();
        screen.CowAnimator = Obj("LoadCow", screen.gameObject).AddComponent<Animator>();
        screen.StampAnimator = Obj("Stamp", screen.gameObject).AddComponent<Animator>();
        Obj("StampPoint", screen.StampAnimator.gameObject);
        screen.GoldBarView = Label<UIPanel>("GoldBar", screen.gameObject);
        screen.StampParticle = Asset("Particles/StampParticle");
    }

    /// <summary>The menu's localized labels, as the menu builds them; the language button relabels them all.</summary>
    static List<TextLoad> _texts;

    static void BuildMenu()
    {
        Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
        var music = Obj("Music").AddComponent<AudioSource>();
        var init = Obj("MenuInit").AddComponent<MenuInit>();
        var root = Obj("UIRoot");
        root.AddComponent<UIRootScale>().Root = root.AddComponent<UIRoot>();
        var popups = Obj("Popups", root);
        popups.AddComponent<PopupScaler>();
        // Must be a fresh list before the first Text call. Text appends to it and throws while it
        // is null, and BuildSettings copies it.
        _texts = new List<TextLoad>();

        var main = Obj("Main", root, false);
        var season = Obj("SeasonSelect", root, false);
        init.Main = main;
        init.SeasonSelect = season;
        init.Season1 = Obj("Season1", root, false);
        init.Season2 = Obj("Season2", root, false);
        init.Survival = Obj("Survival", root, false);

        var screen = main.AddComponent<MainScreen>();
        screen.MainMusic = music;
        screen.FlashPositions = Obj("FlashPositions", main).transform;
        // Three flash points at x -2, 0 and 2, all at y 3.
        for (int i = 0; i < 3; i++) Obj("Flash" + i, screen.FlashPositions.gameObject).transform.localPosition = new Vector3(i * 2 - 2, 3);
        screen.FlashParticle = Asset("Particles/Flash");
        screen.ExitPopupView = Obj("ExitPopup", popups, false);
        screen.CreditsView = Obj("Credits", main, false);
        screen.UserName = Label<UILabel>("UserName", main);
        screen.MenuView = Obj("MenuView", main);

        var smm = screen.MenuView.AddComponent<ScrollMenuMain>();
        smm.ThisView = main;
        smm.SeasonSelectView = season;
        smm.SurvivalView = init.Survival;
        smm.HallOfFameView = Obj("HallOfFame", root, false);
        smm.ComicsView = Obj("Comics", root, false);
        var positions = Obj("Positions", screen.MenuView).transform;
        // Five slots named "-2" to "2", 300 apart, from x -600 to 600.
        for (int p = -2; p <= 2; p++) Obj(p.ToString(), positions.gameObject).transform.localPosition = new Vector3(p * 300, 0);
        var names = new[] { "Campaign", "Survival", "FameHall" };
        var keys = new[] { "%CAMPAIGN%", "%SURVIVAL%", "%HALLOFFAME%" };
        smm.Buttons = new MenuScrollButton[3];
        for (int i = 0; i < 3; i++)
        {
            var button = Obj(names[i] + "Button", screen.MenuView);
            button.AddComponent<UI2DSprite>();
            Tween<TweenPosition>(button);
            Tween<TweenScale>(button);
            smm.Buttons[i] = button.AddComponent<MenuScrollButton>();
            smm.Buttons[i].CurrentPosition = i;
            smm.Buttons[i].Positions = positions;
            smm.Buttons[i].Smm = smm;
            button.AddComponent<ScrollButtonAnimation>().Sprites = Frames("Images/UI/Menu/" + names[i] + "/", 4);
            Text(names[i] + "Label", button, keys[i]);
        }
        // Set only after the loop: every button is handed the whole array, which is full only once
        // all three exist.
        foreach (var b in smm.Buttons) b.ButtonsArray = smm.Buttons;

        BuildMainParts(screen, smm);
        BuildExitPopup(screen.ExitPopupView, screen.MenuView, music);
        BuildComics(smm.ComicsView, music, season);
        BuildSeasonSelect(season, main, init.Season1, init.Season2, music);
        BuildLevelSelect(init.Season1, season, 1, 10);
        BuildLevelSelect(init.Season2, season, 2, 2);
        BuildSurvival(init.Survival, main, music);
        BuildHallOfFame(smm.HallOfFameView, root, main, music);
        BuildDailyBonus(popups);
        // Kept last: the language button copies the list of labels made so far, so a label that
        // Text adds after it would never be relabelled.
        BuildSettings(screen.MenuView);
    }

    static void BuildComics(GameObject view, AudioSource music, GameObject next)
    {
        view.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sound/Music/comics");
        var comics = view.AddComponent<Comics>();
        comics.MainMusic = music;
        comics.NextView = next;
        comics.Slides = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            comics.Slides[i] = Obj("Slide" + i, view, false);
            comics.Slides[i].AddComponent<UITexture>();
            Tween<TweenAlpha>(comics.Slides[i]);
            Tween<TweenPosition>(comics.Slides[i]);
        }
        comics.King5 = new[] { Obj("King5_0", view, false), Obj("King5_1", view, false), Obj("King5_2", view, false) };
        comics.SkipButton = Obj("SkipButton", view, false);
        comics.SkipButton.AddComponent<UITexture>();
        var skip = comics.SkipButton.AddComponent<ComicsButton>();
        skip.ThisView = view;
        skip.TargetView = next;
    }

    static void BuildSeasonSelect(GameObject view, GameObject main, GameObject season1, GameObject season2, AudioSource music)
    {
        var sss = SeasonFloors(view, "Season", main, music);
        for (int s = 1; s <= 2; s++)
        {
            var button = Obj("Season" + s + "Button", view);
            Tween<TweenRotation>(button);
            var ssb = button.AddComponent<SeasonSelectButton>();
            ssb.Sss = sss;
            ssb.SeasonId = s;
            ssb.Activate = s == 1 ? season1 : season2;
            ssb.Deactivate = view;
            ssb.ClickSound = Asset(SoundData.UIButtonClick);
        }
    }

    /// <summary>
    /// A season's level select: ten level buttons a page, the arrows that page through, the page
    /// number. Season 1's objects have plain names, season 2's end in "2" (its levels are "2-1"...).
    /// </summary>
    static void BuildLevelSelect(GameObject view, GameObject seasonSelect, int season, int pages)
    {
        var mark = season == 1 ? "" : season.ToString();
        view.AddComponent<LevelSelectBackAndroidButton>().SeasonSelectView = seasonSelect;
        var levels = Obj("Levels" + mark, view);
        var scroll = levels.AddComponent<LevelScroll>();
        scroll.Season = season;
        scroll.Pages = pages;
        scroll.Tp = Tween<TweenPosition>(levels);
        scroll.Positions = new Vector3[pages];
        // Each page sits 1500 further left than the one before. For 10 pages the positions are 0,
        // -1500 … -13500.
        for (int p = 0; p < pages; p++) scroll.Positions[p] = new Vector3(-1500 * p, 0);
        var indicator = Obj("PageIndicator" + mark, view);
        scroll.Indicator = indicator.AddComponent<ScrollIndicator>();
        scroll.Indicator.Number = Label<UILabel>("PageNumber" + mark, indicator);
        scroll.RightButton = Button("RightArrow" + mark, view, scroll.MoveRight).gameObject;
        scroll.LeftButton = Button("LeftArrow" + mark, view, scroll.MoveLeft).gameObject;
        // Ten buttons a page. Season 1's 10 pages give "1-1" to "1-100", and season 2's 2 pages
        // give "2-1" to "2-20".
        for (int l = 1; l <= pages * 10; l++)
        {
            var button = Obj(season + "-" + l, levels);
            button.AddComponent<UITexture>();
            Label<UITexture>("Image", button);
            button.AddComponent<LevelSelectButton>();
        }
    }

    /// <summary>An NGUI button whose click calls a script's public method (its onClick list).</summary>
    static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick)
    {
        var button = Label<UIButton>(name, parent);
        EventDelegate.Add(button.onClick, onClick);
        return button;
    }

    /// <summary>A label that shows the text of a %KEY% of TextData in the chosen language.</summary>
    static void Text(string name, GameObject parent, string key)
    {
        var text = Label<UILabel>(name, parent).gameObject.AddComponent<TextLoad>();
        text.Key = key;
        _texts.Add(text);
    }

    static Sprite[] Frames(string folder, int count)
    {
        var frames = new Sprite[count];
        // Frames are named by index, folder + "0" to count - 1. A missing one leaves null in its
        // slot.
        for (int i = 0; i < count; i++) frames[i] = Resources.Load<Sprite>(folder + i);
        return frames;
    }

    /// <summary>The main view's other parts: animations, credits, version, links, sign-ins, lives.</summary>
    static void BuildMainParts(MainScreen screen, ScrollMenuMain smm)
    {
        var main = screen.gameObject;
        var menu = screen.MenuView;
        var king = Obj("MenuKing", main);
        king.AddComponent<UI2DSprite>();
        king.AddComponent<Animator>();
        var k = king.AddComponent<MenuAnimatedKing>();
        k.Sprites = Frames("Images/UI/Menu/King/", 4);
        k.FirstButton = smm.Buttons[0];
        k.LastButton = smm.Buttons[2];
        var torch = Obj("Torch", main);
        torch.AddComponent<UI2DSprite>();
        var flame = torch.AddComponent<UI2DSpriteAnimation>();
        flame.Sprites = Frames("Images/UI/Menu/Torch/", 4);
        flame.Delay = 0.1f;
        // The airship crosses the sky; each time its flight ends it turns and flies back.
        var flight = Obj("Airship", main).AddComponent<TweenPosition>();
        // From x -1200 to 1200, rising from 150 to 220, in 40 seconds.
        flight.from = new Vector3(-1200, 150);
        flight.to = new Vector3(1200, 220);
        flight.duration = 40f;
        EventDelegate.Add(flight.onFinished, flight.gameObject.AddComponent<Airship>().RestartAnimation);

        var credits = screen.CreditsView;
        credits.AddComponent<UILabel>();
        var scroll = Tween<TweenPosition>(credits);
        // Scrolls from y -900 to 900 in 30 seconds, held disabled like every tween made by Tween.
        scroll.from = new Vector3(0, -900);
        scroll.to = new Vector3(0, 900);
        scroll.duration = 30f;
        credits.AddComponent<Credits>();
        var info = Obj("Info", menu).AddComponent<SimpleButton>();
        info.Activate = credits;
        info.Deactivate = menu;
        Label<UILabel>("Version", main).gameObject.AddComponent<VersionText>();
        var more = Obj("MoreGames", main).AddComponent<MoreGames>();
        more.Cloud = Obj("ThunderCloud", main).AddComponent<Animator>();

        var portal = Obj("FacebookLogin", menu).AddComponent<MenuFacebookLogin>();
        portal.Texture = portal.gameObject.AddComponent<UITexture>();
        portal.on = Resources.Load<Texture2D>("Images/UI/Menu/Facebook/on");
        portal.off = Resources.Load<Texture2D>("Images/UI/Menu/Facebook/off");
        var gp = Obj("GooglePlay", menu).AddComponent<GooglePlayButtonsPanel>();
        gp.loginButton = Button("GpLogin", gp.gameObject, gp.OnLoginButtonClick).gameObject;
        gp.logoutButton = Button("GpLogout", gp.gameObject, gp.OnLogOutButtonClick).gameObject;
        gp.achievementsButton = Button("GpAchievements", gp.gameObject, gp.OnachievementsButtonClick).gameObject;
        gp.leaderboardButton = Button("GpLeaderboard", gp.gameObject, gp.OnLeaderboardButtonClick).gameObject;

        var lives = Obj("LivesPanel", menu).AddComponent<UILivesPanel>();
        lives.LivesCount = Label<UILabel>("LivesCount", lives.gameObject);
        lives.RepairContainer = Obj("Repair", lives.gameObject);
        lives.RepairTime = Label<UILabel>("RepairTime", lives.RepairContainer);
        lives.AddButton = Button("AddLives", lives.gameObject, lives.OnAddLivesButtonClick);
    }

    static void BuildExitPopup(GameObject view, GameObject menu, AudioSource music)
    {
        var exit = view.AddComponent<ExitPopupController>();
        exit.Music = music;
        exit.MainScreen = menu;
        Text("ExitText", view, "%EXIT_GAME%");
        foreach (var answer in new[] { "Yes", "No" })   // the button's name is its answer
        {
            var button = Label<UITexture>(answer, view).gameObject.AddComponent<ExitPopupButton>();
            button.Controller = exit;
            button.Normal = Resources.Load<Texture2D>("Images/UI/Menu/Exit/" + answer);
            button.Pressed = Resources.Load<Texture2D>("Images/UI/Menu/Exit/" + answer + "Pressed");
        }
    }

    /// <summary>The gear and its panel; built last, as its language button relabels every label.</summary>
    static void BuildSettings(GameObject menu)
    {
        var panel = Obj("SettingsPanel", menu);
        // The panel starts at (0, -150). The gear is handed its position tween.
        panel.transform.localPosition = new Vector3(0, -150);
        Obj("Gear", menu).AddComponent<SettingsButton>().Panel = Tween<TweenPosition>(panel);
        var sound = Obj("Sound", panel).AddComponent<SettingsSoundButton>();
        sound.StateIndicator = Obj("Muted", sound.gameObject, false);
        var lang = Obj("Lang", panel).AddComponent<LanguageButton>();
        lang.LangIcon = lang.gameObject.AddComponent<UITexture>();
        // A copy taken now. Labels that Text adds later are not in it.
        lang.Change = _texts.ToArray();
    }

    /// <summary>
    /// A season select's floors, named by its prefix: the camera and king that the elevator moves
    /// from floor to floor, the rope, the cloud over the locked second floor.
    /// </summary>
    static SeasonSelectScroll SeasonFloors(GameObject view, string prefix, GameObject main, AudioSource music)
    {
        var sss = view.AddComponent<SeasonSelectScroll>();
        sss.MainMenuView = main;
        sss.MainMusic = music;
        sss.CameraTweenPosition = Tween<TweenPosition>(Obj(prefix + "Camera", view));
        sss.KingTweenPosition = Tween<TweenPosition>(Obj(prefix + "King", view));
        sss.CameraPositions = Obj(prefix + "CameraPositions", view).transform;
        sss.KingPositions = Obj(prefix + "KingPositions", view).transform;
        for (int s = 1; s <= 2; s++)
        {
            // Floors are 700 apart. The camera points are at y 0 and 700, and the king points 200
            // below each, at -200 and 500.
            Obj(s.ToString(), sss.CameraPositions.gameObject).transform.localPosition = new Vector3(0, (s - 1) * 700);
            Obj(s.ToString(), sss.KingPositions.gameObject).transform.localPosition = new Vector3(0, (s - 1) * 700 - 200);
        }
        sss.Clouds = new[] { Obj(prefix + "Cloud", view) };
        var rope = Obj(prefix + "Rope", view);
        rope.AddComponent<UI2DSprite>();
        sss.ContainerRopeAnimator = rope.AddComponent<ContainerRopeAnimator>();
        sss.ContainerRopeAnimator.Sprites = Frames("Images/UI/Rope/", 2);
        return sss;
    }

    /// <summary>
    /// Survival: the seasons' floors, each with its run button that opens once the whole season is
    /// played (its click also shows the lock hint over it), the best scores, and the
    /// friends leaderboard that pulls down over them.
    /// </summary>
    static void BuildSurvival(GameObject view, GameObject main, AudioSource music)
    {
        var sss = SeasonFloors(view, "Survival", main, music);
        sss.SurvivalMode = true;
        var bests = view.AddComponent<SurvivalSeasonSelectMenuMain>();
        bests.Season1Score = Label<UILabel>("Best1", view);
        bests.Season2Score = Label<UILabel>("Best2", view);
        for (int s = 1; s <= 2; s++)
        {
            var button = Obj("S" + s + "Button", view);
            // Drawn at depth 5.
            button.AddComponent<UI2DSprite>().depth = 5;
            Text("Text", button, "%SURVIVAL%");   // the lock hint finds the label by this name
            var run = button.AddComponent<SurvivalSeasonSelect>();
            run.SeasonId = s;
            // "Season1LevelsCompleted" or "Season2LevelsCompleted".
            run.TargetKey = "Season" + s + "LevelsCompleted";
            // SeasonLevels is indexed from 0, so it needs an entry for each season built here
            // (two).
            run.TargetKeyValue = GameController.SeasonLevels[s - 1];
            var hint = Obj("S" + s + "Lock", button, false);
            hint.AddComponent<UITexture>();
            hint.AddComponent<MenuSurvivalLock>();
            Text("S" + s + "LockText", hint, "%SURVIVALLOCK%");
            // hint is declared inside the loop body, so each button's click shows its own season's
            // hint.
            EventDelegate.Add(button.AddComponent<UIButton>().onClick, () => hint.SetActive(true));
        }

        var lm = view.AddComponent<LeaderboardMain>();
        lm.Sss = sss;
        var panel = Obj("LbPanel", view);
        lm.LoginBoard = Obj("LoginBoard", panel);
        Obj("LbLogin", lm.LoginBoard).AddComponent<LeaderboardLogin>().Lm = lm;
        lm.LeaderBoard = Obj("Board", panel);
        var rows = Obj("Rows", lm.LeaderBoard);
        (lm.ElementsContainer = rows.transform).localPosition = new Vector3(0, 175);
        // The row template is held inactive, with its place, score, picture and medal labels under
        // it.
        lm.Element = Obj("Row", rows, false);
        lm.Element.AddComponent<UITexture>();
        var row = lm.Element.AddComponent<LeaderboardElement>();
        row.Place = Label<UILabel>("RowPlace", lm.Element);
        row.Score = Label<UILabel>("RowScore", lm.Element);
        row.Img = Label<UITexture>("RowImg", lm.Element);
        row.PlaceIcon = Label<UITexture>("RowMedal", lm.Element);
        var scroll = Obj("RowsTouch", lm.LeaderBoard).AddComponent<LeaderboardElementsScroll>();
        scroll.sss = sss;
        scroll.ScrollWidget = rows.transform;
        scroll.LeaderboardM = lm;
        var tab = Obj("PullTab", view).AddComponent<LeaderboardShowButton>();
        tab.Tp = Tween<TweenPosition>(panel);
        tab.LeaderboardText = Obj("PullHint", view, false);
        tab.ScrollArrows = Obj("ScrollArrows", view, false);
    }

    /// <summary>The hall of fame: a carousel of two entries, the dungeon and the achievements gallery.</summary>
    static void BuildHallOfFame(GameObject view, GameObject root, GameObject main, AudioSource music)
    {
        var hof = view.AddComponent<HallOfFameMain>();
        hof.MainScreen = main;
        hof.MainMusic = music;
        var dots = hof.ScrollIndicatorScript = Obj("Dots", view).AddComponent<ScrollIndicator2>();
        dots.Activated = Resources.Load<Texture2D>("Images/UI/HallOfFame/on");
        dots.Deactivated = Resources.Load<Texture2D>("Images/UI/HallOfFame/off");
        dots.Indicators = new[] { Label<UITexture>("Dot0", dots.gameObject), Label<UITexture>("Dot1", dots.gameObject) };
        Button("FameLeft", view, hof.MoveLeft);
        Button("FameRight", view, hof.MoveRight);
        // Both views are built under root, not under the hall of fame, and start inactive. Each
        // entry's button swaps the hall for its view.
        var entries = new[] { BuildDungeon(root, view, music), BuildGallery(root, view) };
        var keys = new[] { "%RETIRE%", "%ACHIEVEMENTS%" };
        hof.Buttons = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var entry = hof.Buttons[i] = Obj("Fame" + i, view);
            // Entries are 1500 apart.
            entry.transform.localPosition = new Vector3(1500 * i, 0);
            Tween<TweenPosition>(entry).duration = 0.5f;
            Text("Fame" + i + "Label", entry, keys[i]);
            var b = entry.AddComponent<HallOfFameButton>();
            b.Hofm = hof;
            b.Deactivate = view;
            b.Activate = entries[i];
        }
    }

    /// <summary>
    /// The dungeon: a jailed character per season, freed by a key of three of that season's gifts
    /// (the first, third and fifth); a missing part shows the locked tablet.
    /// </summary>
    static GameObject BuildDungeon(GameObject root, GameObject hallOfFame, AudioSource music)
    {
        var jail = Obj("Jail", root, false);
        var init = jail.AddComponent<JailInit>();
        init.HallOfFameView = hallOfFame;
        init.MainMusic = music;
        for (int c = 1; c <= 2; c++)
        {
            var character = Obj("Char" + c, jail).AddComponent<JailCharacter>();
            var cell = character.gameObject;
            character.CharacterID = "Character" + c;
            character.Shadow = Obj("Shadow" + c, cell);
            character.Blind = Obj("Blind" + c, cell);
            character.BlindLeft = Obj("BlindL" + c, cell);
            character.BlindRight = Obj("BlindR" + c, cell);
            character.Grid = Obj("Grid" + c, cell);
            var key = Obj("Key" + c, jail).AddComponent<KeyClick>();
            key.Jc = character;
            // "S1Gifts" or "S2Gifts".
            key.SaveKey = "S" + c + "Gifts";
            key.KeyPart1 = Obj("Part" + c + "1", key.gameObject);
            key.KeyPart2 = Obj("Part" + c + "2", key.gameObject);
            key.KeyPart3 = Obj("Part" + c + "3", key.gameObject);
            key.KeyPart2Id = 2;
            key.KeyPart3Id = 4;
            key.LockedTablet = Obj("Tablet" + c, jail, false);
            Text("Tablet" + c + "Text", key.LockedTablet, "%JAIL_LOCKED%");
            key.CharacterInfo = Obj("Info" + c, jail, false);
            Text("Info" + c + "Name", key.CharacterInfo, "%CHAR" + c + "_NAME%");
            Text("Info" + c + "Description", key.CharacterInfo, "%CHAR" + c + "_DESCRIPTION%");
            Obj("Close" + c, key.CharacterInfo).AddComponent<JailInfoClose>();
        }
        return jail;
    }

    /// <summary>
    /// The achievements gallery: two pages of tiles, each named by its achievement's number, page
    /// arrows and number, and two cards that take turns showing a zoomed tile, flipped to its progress.
    /// </summary>
    static GameObject BuildGallery(GameObject root, GameObject hallOfFame)
    {
        var gallery = Obj("Gallery", root, false);
        var asm = gallery.AddComponent<AchievementsScreenMain>();
        var back = Obj("GalleryBack", gallery).AddComponent<SimpleButton>();
        back.Activate = hallOfFame;
        back.Deactivate = gallery;
        asm.Page = Label<UILabel>("GalleryPage", Label<UIWidget>("GalleryPageIndicator", gallery).gameObject);
        var zoom = asm.ZoomDialog = Obj("ZoomDialog", gallery, false);
        (asm.Asz = zoom.AddComponent<AchievementsScreenZoom>()).Asm = asm;
        var unzoom = Obj("Unzoom", zoom).AddComponent<AchievementsScreenUnzoom>();
        unzoom.Asm = asm;
        unzoom.Asz = asm.Asz;
        asm.Pages = new GameObject[2];
        asm.Achievements = new GameObject[10];
        for (int p = 0; p < 2; p++)
        {
            // Only the first page starts active.
            var page = asm.Pages[p] = Obj("Page" + p, gallery, p == 0);
            page.AddComponent<UIWidget>();
            Tween<TweenPosition>(page);
            Tween<TweenAlpha>(page);
            page.AddComponent<AchievementsScreenPage>();
            var arrow = Obj(p == 0 ? "PageLeft" : "PageRight", gallery).AddComponent<AchievementsScreenPageButton>();
            arrow.Asm = asm;
            // -1 for PageLeft, +1 for PageRight.
            arrow.Direction = p * 2 - 1;
        }
        for (int i = 0; i < 10; i++)
        {
            // i / 8 is integer division, so tiles 0-7 go on page 0 and tiles 8 and 9 on page 1.
            var tile = asm.Achievements[i] = Obj(i.ToString(), asm.Pages[i / 8]);
            // Four tiles a row, two rows a page. x is -300, -100, 100 or 300 by i % 4. y is 100
            // for the first row and -100 for the second. Tile 5: page 0, x -100, y -100. Tile 9:
            // page 1, x -100, y 100.
            tile.transform.localPosition = new Vector3(i % 4 * 200 - 300, i % 8 / 4 * -200 + 100);
            Label<UITexture>("Tile" + i, tile);
            var click = tile.AddComponent<AchievementsScreenAClick>();
            click.Asm = asm;
            click.Zoom = zoom;
            click.ThisWidget = asm.Pages[i / 8];
        }
        var cards = new GameObject[2];
        for (int c = 0; c < 2; c++)
        {
            var card = cards[c] = Obj("Card" + c, gallery);
            card.AddComponent<UITexture>();
            Tween<TweenPosition>(card).duration = 0.5f;
            Tween<TweenScale>(card);
            Tween<TweenRotation>(card);
            var pic = card.AddComponent<AchievementsScreenZoomedPic>();
            pic.Asm = asm;
            pic.Front = Resources.Load<Texture2D>("Images/UI/AchievementsScreen/CardFront");
            pic.Back = Resources.Load<Texture2D>("Images/UI/AchievementsScreen/CardBack");
            pic.AchievementImage = Label<UITexture>("Image" + c, card);
            pic.AchievementTitle = Label<UILabel>("Title" + c, card);
            pic.AchievementDescription = Label<UILabel>("Description" + c, card);
            pic.AchievementProgress = Label<UILabel>("Progress" + c, card);
        }
        // Each card names the other, so the two can take turns. The first one starts selected.
        cards[0].GetComponent<AchievementsScreenZoomedPic>().LinkedPic = cards[1];
        cards[1].GetComponent<AchievementsScreenZoomedPic>().LinkedPic = cards[0];
        asm.SelectedZoomedObj = cards[0];
        return gallery;
    }

    /// <summary>The daily bonus popup, which nothing in the scripts opens: the scene holds it closed.</summary>
    static void BuildDailyBonus(GameObject popups)
    {
        var bonus = Obj("DailyBonus", popups, false).AddComponent<DailyBonusMain>();
        bonus.OkButton = Label<UI2DSprite>("BonusOk", bonus.gameObject);
        bonus.OkButtonSprites = Frames("Images/UI/DailyBonus/Ok/", 3);
        var prize = Obj("Prize", bonus.gameObject, false);
        // The prize grows from nothing, and the coin swells to 1.2 times its size.
        Tween<TweenScale>(prize).from = Vector3.zero;
        bonus.Prizes = new[] { prize };
        var item = prize.AddComponent<DailyBonusPrizeItem>();
        item.Rays = Obj("Rays", prize).transform;
        item.Coin = Label<UI2DSprite>("Coin", prize);
        item.CoinB = Tween<TweenScale>(item.Coin.gameObject);
        item.CoinB.to = Vector3.one * 1.2f;
        item.CoinAnimationSprites = Frames("Images/UI/DailyBonus/Coin/", 3);
    }

    /// <summary>
    /// A parameterless overload, so the builder registered for "Level" has the same shape as the
    /// other scenes' builders. "SurvivalMode" passes true through a lambda instead.
    /// </summary>
    static void BuildLevel() { BuildLevel(false); }

    /// <summary>
    /// The level scene. A survival run has no level text (nothing on its way sets a level name) and no
    /// door: it lays one long floor, off whose end the king falls if the crowd has not caught him, and
    /// the season's background; the progress bar and the shortcut to the door are left out.
    /// </summary>
    static void BuildLevel(bool survival)
    {
        var cameraGo = Obj("Camera");
        cameraGo.tag = "MainCamera";
        // At z -10 the camera sits in front of sprites at z 0.
        cameraGo.transform.position = new Vector3(5.2f, 0, -10);
        // Orthographic size is half the view's height, so the view is 7 units from top to bottom.
        cameraGo.AddComponent<Camera>().orthographicSize = 3.5f;
        var camera = cameraGo.AddComponent<GameCamera>();
        cameraGo.AddComponent<RaycastHitObjects>();
        cameraGo.AddComponent<DragRigidbody2D>();
        foreach (var parent in new[] { "StaticLevel", "Triggers", "Decorations", "Obstacles", "Environment" }) Obj(parent);

        var music = Obj("LevelMusic");
        music.AddComponent<AudioSource>();
        music.AddComponent<LevelMusicInit>();
        music.AddComponent<PauseStopSound>();

        var ui = Obj("Ui", null, false);
        var controller = Obj("LevelController").AddComponent<LevelController>();
        controller.PopupsMain = BuildPopups(ui);
        controller.Survival = survival;
        BuildPause(ui);

        var player = Obj("Player", null, false);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        // The box is 0.5 wide and 1 tall, centred, so its bottom is at y -0.5.
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1f);
        var pc = player.AddComponent<PlayerController>();
        pc.King = Obj("King", player);
        pc.King.AddComponent<Animator>();
        pc.LvlController = controller;
        pc.ImpactParticle = Asset("Particles/Impact");
        camera.Target = player.transform;
        // The feet: a sensor a little above the body's bottom, so standing on a floor does not touch it but a landing does.
        var feet = Obj("Feet", player);
        feet.transform.localPosition = new Vector3(0, -0.35f);
        // The sensor spans y -0.45 to -0.25, and the body's bottom is at -0.5, so the sensor sits
        // 0.05 clear of it.
        Box(feet, 0.4f, 0.2f, true);
        var fall = feet.AddComponent<PlayerFallController>();
        fall.Pl = pc;
        fall.Player = player.transform;
        var arrow = Obj("FallArrow").AddComponent<FallArrow>();
        arrow.transform.position = new Vector3(0, 3);
        arrow.ThisSpriteRenderer = arrow.gameObject.AddComponent<SpriteRenderer>();
        // Starts hidden.
        arrow.ThisSpriteRenderer.enabled = false;
        arrow.King = player.transform;
        arrow.HeigthToShow = 3;

        var crowdGo = Obj("Crowd", null, false);
        // Kinematic, so neither forces nor gravity move it. As a trigger it reports overlaps
        // without pushing anything.
        crowdGo.AddComponent<Rigidbody2D>().isKinematic = true;
        var crowdCollider = crowdGo.AddComponent<BoxCollider2D>();
        crowdCollider.isTrigger = true;
        crowdCollider.size = new Vector2(2f, 2f);
        pc.Crowd = crowdGo.AddComponent<Crowd>();
        pc.Crowd.King = player.transform;

        var fue = Obj("FUEContainer").AddComponent<FUEContainer>();
        fue.FueImage = Obj("FueImage", fue.gameObject, false);
        fue.FueImage.AddComponent<UITexture>();
        Tween<TweenScale>(fue.FueImage);
        fue.FueBack = Obj("FueBack", fue.gameObject, false);
        fue.FueBack.AddComponent<UITexture>();
        Tween<TweenAlpha>(fue.FueBack);

        var load = Obj("LevelLoadScreen").AddComponent<LevelLoadScreen>();
        load.Earth = Obj("Earth", load.gameObject);
        load.Light = Obj("Light", load.gameObject);
        load.Castle = Obj("Castle", load.gameObject);
        load.ThisPanel = load.gameObject;
        load.Player = player;
        load.Crowd = crowdGo;
        load.Ui = ui;

        if (survival)
        {
            // Built["StaticLevel"] is the parent made a few lines up in this build, because it is
            // the latest object of that name.
            var floor = Obj("Floor", Built["StaticLevel"]);
            Ground(floor);
            floor.transform.position = new Vector3(90, -1);
            // Ground's box is 1 unit wide, so at scale 200 the floor runs from x -10 to 190. Its
            // top is at y -0.75: centre -1, minus half of its 0.5 thickness.
            floor.transform.localScale = new Vector3(200, 1, 1);
            // LevelController.SeasonId is read when the scene is built. Only seasons 1 and 2 have
            // a background registered in RegisterLevelPrefabs.
            Object.Instantiate(Asset("Backgrounds/Background" + LevelController.SeasonId)).name = "Background";
            // Returns before the progress bar, EasyMode and LevelLoader are made.
            return;
        }
        var bar = Obj("ProgressBar", ui).AddComponent<GameProgressBar>();
        bar.KingAnchor = Obj("KingMark", bar.gameObject).AddComponent<UIAnchor>();
        bar.CrowdAnchor = Obj("CrowdMark", bar.gameObject).AddComponent<UIAnchor>();
        bar.KingBack = Obj("KingBack", bar.gameObject).transform;
        bar.CrowdBack = Obj("CrowdBack", bar.gameObject).transform;
        bar.KingTransform = player.transform;
        bar.CrowdTransform = crowdGo.transform;
        Obj("EasyMode").AddComponent<EasyMode>().King = player.transform;
        Obj("LevelLoader").AddComponent<LevelLoader>();
    }

    static PopupsRoot BuildPopups(GameObject ui)
    {
        var root = Obj("FinishPopups").AddComponent<PopupsRoot>();
        root.BlackScreen = Obj("BlackScreen", root.gameObject, false);
        root.DisableInterface = ui;
        root.FinishPopup = Popup("FinishPopup", root.gameObject);
        var next = Obj("NextLevelButton", root.FinishPopup);
        next.AddComponent<UITexture>();
        next.AddComponent<GameNextLevelButton>();
        Label<UITexture>("FinishRestartButton", root.FinishPopup).gameObject.AddComponent<GameRestartButton>().ButtonType = GameToMenuButton.MenuButtomType.LevelFinish;
        var finishMenu = Label<UITexture>("FinishMenuButton", root.FinishPopup).gameObject.AddComponent<GameToMenuButton>();
        finishMenu.ButtonType = GameToMenuButton.MenuButtomType.LevelFinish;
        finishMenu.BackToLevelSelect = true;
        var coin = Label<UITexture>("FinishCoin", root.FinishPopup);
        // Starts fully transparent.
        coin.alpha = 0;
        Tween<TweenAlpha>(coin.gameObject);
        Tween<TweenScale>(coin.gameObject);
        coin.gameObject.AddComponent<FinishItem>();
        var share = Obj("SharePanel", root.FinishPopup);
        Tween<TweenPosition>(share);
        share.AddComponent<PopupSharePanel>();
        Obj("AchievementShare", share).AddComponent<AchievementShare>();
        root.LosePopup = Popup("LosePopup", root.gameObject);
        Label<UITexture>("LoseRestartButton", root.LosePopup).gameObject.AddComponent<GameRestartButton>().ButtonType = GameToMenuButton.MenuButtomType.LevelLose;
        var toMenu = Label<UITexture>("LoseMenuButton", root.LosePopup).gameObject.AddComponent<GameToMenuButton>();
        toMenu.ButtonType = GameToMenuButton.MenuButtomType.LevelLose;
        toMenu.BackToLevelSelect = true;
        root.KeyPopup = Popup("KeyPopup", root.gameObject);
        root.AchievementPopup1 = Popup("AchievementPopup1", root.gameObject);
        root.AchievementPopup2 = Popup("AchievementPopup2", root.gameObject);
        foreach (var popup in new[] { root.KeyPopup, root.AchievementPopup1, root.AchievementPopup2 })
        {
            var ok = Obj(popup.name + "Ok", popup);
            ok.AddComponent<UITexture>();
            ok.AddComponent<ButtonNextPopup>().Popups = root;
            // The key popup gets only its Ok button. The two achievement popups also get an image,
            // a name and a description.
            if (popup == root.KeyPopup) continue;
            var init = popup.AddComponent<AchievementPopupInit>();
            init.AchievementImage = Label<UITexture>(popup.name + "Image", popup);
            init.AchievementName = Label<UILabel>(popup.name + "Name", popup);
            init.AchievementDescription = Label<UILabel>(popup.name + "Description", popup);
        }
        return root;
    }

    static GameObject Popup(string name, GameObject parent)
    {
        var popup = Obj(name, parent, false);
        popup.AddComponent<UITexture>();
        Tween<TweenPosition>(popup);
        var title = Obj(name + "Title", popup);
        title.AddComponent<UILabel>();
        Tween<TweenScale>(title);
        Tween<TweenAlpha>(title);
        popup.AddComponent<TitleTextAnimation>().TitleText = title;
        return popup;
    }

    /// <summary>The pause button in the interface and the menu it opens: message, sound, restart, menu, resume and the tips panel with the tutorial gallery.</summary>
    static void BuildPause(GameObject ui)
    {
        // At the scene root, not under Ui. The pause button deactivates Ui, and a child of an
        // inactive object is inactive too, so a menu under Ui would vanish with it.
        var menu = Obj("PauseMenu", null, false);
        var pm = menu.AddComponent<GamePauseMenu>();
        pm.LevelName = Label<UILabel>("PauseLevel", menu);
        pm.PauseText = Label<UILabel>("PauseText", menu);
        // Added directly rather than through Text, which appends to the menu's list. That list may
        // be null in this scene, and this label is in no language button's copy.
        pm.PauseText.gameObject.AddComponent<TextLoad>().Key = "%PAUSE0%";
        var back = Label<UITexture>("PauseBack", menu).gameObject;
        var fade = Tween<TweenAlpha>(back);
        back.AddComponent<TweenPauseBackground>();
        var cloud = Obj("PauseCloud", menu);
        // The cloud starts at y 900, and its To is y 400.
        cloud.transform.localPosition = new Vector3(0, 900);
        var slide = Tween<TweenPosition>(cloud);
        var clouds = cloud.AddComponent<PauseMenuClouds>();
        clouds.To = new Vector3(0, 400);
        var sound = MenuButton<GameSoundButton>("PauseSound", menu);
        sound.On = Resources.Load<Texture2D>("UI/SoundOn");
        sound.Off = Resources.Load<Texture2D>("UI/SoundOff");
        var restart = MenuButton<GameRestartButton>("PauseRestart", menu);
        restart.ButtonType = GameToMenuButton.MenuButtomType.LevelPause;
        var toMenu = MenuButton<GameToMenuButton>("PauseToMenu", menu);
        toMenu.ButtonType = GameToMenuButton.MenuButtomType.LevelPause;
        var tips = Obj("Tips", menu, false);
        var tipsOn = MenuButton<GamePauseFUE>("TipsOn", menu);
        tipsOn.Target = tips;
        tipsOn.Show = true;
        MenuButton<GamePauseFUE>("TipsOff", tips).Target = tips;
        var gallery = Obj("FueGallery", tips).AddComponent<FUEScrollMain>();
        gallery.PageLabel = Label<UILabel>("FuePage", tips);
        var cards = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            cards[i] = Label<UITexture>("FueCard" + i, gallery.gameObject).gameObject;
            Tween<TweenPosition>(cards[i]);
        }
        // 1 - i links card 0 to card 1 and card 1 to card 0. Both cards must exist before either
        // is linked.
        for (int i = 0; i < 2; i++) cards[i].AddComponent<FUEScrollElement>().LinkedElement = cards[1 - i];
        gallery.SelectedElement = cards[0];
        var resume = MenuButton<GameResumeButton>("Resume", menu);
        resume.Activate = ui;
        resume.Deactivate = menu;
        resume.Pmc = clouds;
        // The buttons the resume button is handed: sound, restart and menu.
        resume.Buttons = new[] { sound.gameObject, restart.gameObject, toMenu.gameObject };
        resume.Background = fade;
        resume.Clouds = new[] { slide };
        resume.TitleText = pm.PauseText.gameObject;
        var pause = Label<UITexture>("PauseButton", ui).gameObject.AddComponent<GamePauseButton>();
        pause.Activate = menu;
        pause.Deactivate = ui;
    }

    // A pause menu button: its picture and the spin and zoom it comes in with.
    static T MenuButton<T>(string name, GameObject parent) where T : Component
    {
        var button = Label<UITexture>(name, parent).gameObject;
        Tween<TweenRotation>(button);
        Tween<TweenScale>(button);
        return button.AddComponent<T>();
    }

    // Prefab parts are assets: made here, not listed in Built (that lists the scene's objects).
    static GameObject Part(GameObject parent, string name, float x = 0, float y = 0, bool drawn = true)
    {
        var go = new GameObject(name);
        // parent must not be null.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y);
        if (drawn) go.AddComponent<SpriteRenderer>();
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        // Each call adds another collider, so several calls give one object several boxes.
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static Rigidbody2D Body(GameObject go, bool kinematic = false)
    {
        var body = go.AddComponent<Rigidbody2D>();
        body.isKinematic = kinematic;
        return body;
    }

    // A level object: the prefab that a level line "[tag] Name|..." loads from Prefabs/<folder>/<Name>.
    static void Piece(string path, System.Action<GameObject> build)
    {
        Engine.Prefab("Prefabs/" + path, go =>
        {
            // The sprite renderer goes on before build runs, so every piece has one. build adds
            // what sets the piece apart.
            go.AddComponent<SpriteRenderer>();
            build(go);
        });
    }

    // A level object that is one box and the script it carries (with the animator it plays).
    static void Piece<T>(string path, float width, float height, bool trigger, bool animated = false) where T : Component
    {
        Piece(path, go =>
        {
            Box(go, width, height, trigger);
            // The animator goes on before T, so it is already there when T is added.
            if (animated) go.AddComponent<Animator>();
            go.AddComponent<T>();
        });
    }

    // A floor piece: level ground, drawn and animated for the season; a box one unit long, half a unit thick.
    static void Ground(GameObject go)
    {
        go.tag = "Level";
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<SpriteInit>().SpriteFolderPath = "Images/Floors/Floor";
        go.AddComponent<Animator>();
        go.AddComponent<SpriteAnimatorInit>();
        // 1 long and 0.5 thick. The survival floor stretches it by scale.
        Box(go, 1f, 0.5f);
    }

    // A platform the king rides: a solid deck and, just above it, the zone his feet stay in.
    static GameObject Deck(GameObject parent, string name)
    {
        var deck = Part(parent, name);
        Box(deck, 2f, 0.25f);
        // The solid box spans y -0.125 to 0.125. The trigger, offset by 0.25, spans 0 to 0.5: it
        // covers the deck's top half and the space just above it.
        Box(deck, 2f, 0.5f, true).offset = new Vector2(0, 0.25f);
        return deck;
    }

    // A loose thing the pointer can drag: a free body resting on what is under it.
    static void Loose(GameObject go, float size)
    {
        go.tag = "Environment";
        Body(go);
        Box(go, size, size);
    }

    /// <summary>
    /// The prefabs the level files place (the README lists their names), the tutorial zones, what
    /// they spawn that a script reads back, and the seasons' backgrounds.
    /// </summary>
    public static void RegisterLevelPrefabs()
    {
        Engine.Prefab(SoundData.GamePendulum, go => go.AddComponent<AudioSource>());
        Engine.Prefab("Particles/DragTrail", go => go.AddComponent<ParticleSystem>());
        Engine.Prefab("Particles/WaterSplash", go =>
        {
            go.AddComponent<ParticleSystem>();
            go.AddComponent<Destroy>().Delay = 0.5f;
        });
        for (int s = 1; s <= 2; s++)
        {
            // A copy for each pass. The lambda runs later, and a for loop's variable is one
            // variable shared by every pass. Capturing s directly would give every background
            // season 3, its value once the loop ends.
            var season = s;
            Engine.Prefab("Backgrounds/Background" + season, go =>
            {
                var back = go.AddComponent<Background>();
                back.Env = new[] { Resources.Load<Sprite>("Images/Backgrounds/Season" + season) };
                back.Distance = season == 1 ? 10f : 4.27f;
                back.SpeedMultiplier = 0.1f;
            });
        }
        for (int i = 1; i <= 11; i++)
        {
            // A copy for the same reason as season: each zone keeps its own id, "1" to "11", not
            // the loop's final value.
            var id = i.ToString();
            Engine.Prefab("Prefabs/FUE/" + id, go =>
            {
                go.transform.position = new Vector3(2.5f, 0);
                // Each zone is a trigger 1 wide and 8 tall, placed 2.5 to the right.
                Box(go, 1f, 8f, true);
                go.AddComponent<ShowFUE>().Id = id;
            });
        }

        Engine.Prefab("Prefabs/StaticLevel/Floor", Ground);
        Piece("StaticLevel/Wall", go =>
        {
            go.tag = "Level";
            Box(go, 1f, 1.5f);
            // A solid box 1 wide and a trigger 1.2 wide, so the trigger reaches 0.1 past each
            // face.
            Box(go, 1.2f, 1.5f, true);
        });
        Piece<SpecialItem>("SpecialItems/Gift", 1f, 1f, true);
        Piece("Decorations/Barrel", go =>
        {
            go.AddComponent<Animator>();
            go.AddComponent<dec_barrel02>();
        });
        Piece<dec_char01>("Decorations/Peasant", 0.5f, 1f, true, true);
        Piece("Decorations/Sign", go => go.AddComponent<dec_env02>());

        Piece<EndLevel>("TriggerSystems/FinishDoor", 1f, 3f, true);
        Piece("TriggerSystems/LeverBridge", go =>
        {
            var main = go.AddComponent<BridgeMain>();
            main.Lever = Part(go, "Lever");
            Box(main.Lever, 0.5f, 0.8f, true);
            main.Lever.AddComponent<Animator>();
            main.Trigger = Part(go, "Bridge");
            Box(main.Trigger, 2f, 0.25f);
            main.Trigger.AddComponent<Bridge>();
            main.Lever.AddComponent<LeverTrigger>().TriggerObject = main.Trigger;
        });
        Piece("TriggerSystems/PlatformHook", go =>
        {
            var main = go.AddComponent<PlatformMain>();
            main.Hook = Part(go, "Hook");
            Box(main.Hook, 0.5f, 0.5f, true);
            main.Platform = Part(go, "Platform");
            Box(main.Platform, 2f, 0.25f);
            main.Destination = Part(go, "Destination", 0, 0, false);
            var hook = main.Hook.AddComponent<PlatformHook>();
            hook.Platform = main.Platform.transform;
            hook.Destination = main.Destination.transform;
            hook.Rope = Part(main.Hook, "Rope", 0, 1);
        });
        Piece("TriggerSystems/Elevator", go =>
        {
            Box(go, 0.6f, 0.6f, true);
            go.AddComponent<Animator>();
            var lift = go.AddComponent<Elevator>();
            lift.Height = 1;
            lift.ColliderPlatform = Part(go, "Platform", 0, -3.375f);
            Box(lift.ColliderPlatform, 2f, 0.25f);
        });
        // The ramp's axis turns about its low end, which sits a little below the floor, so the king runs onto its slope.
        Piece("TriggerSystems/Ramp", go =>
        {
            Box(go, 1f, 1f, true);
            go.AddComponent<Animator>();
            var axis = Part(go, "Axis");
            axis.transform.localEulerAngles = new Vector3(0, 0, 9);
            // The 3-long box is offset by half its length, so it runs from the axis origin to x 3.
            // At 9 degrees its far end is about 0.47 higher (3 × sin 9°).
            Box(axis, 3f, 0.2f).offset = new Vector2(1.5f, 0);
            go.AddComponent<Ramp>().AxisCollider = axis.transform;
        });
        Piece<Ramp02>("TriggerSystems/RampJump", 1f, 1f, true);
        Piece("TriggerSystems/RopeCrate", go =>
        {
            var rope = Part(go, "Rope", 0, 0, false);
            rope.AddComponent<LineRenderer>();
            rope.AddComponent<RopeRenderer>().chains = 3;
            // Fragments at y 0, -0.5 and -1, one for each of the 3 chains.
            for (int i = 0; i < 3; i++) Part(rope, "rope_fragment" + i, 0, -0.5f * i);
            var crate = Part(go, "Crate", 0, -1.5f);
            crate.tag = "EnvironmentC";
            Box(crate, 0.8f, 0.8f);
            crate.AddComponent<HingeJoint2D>();
            crate.AddComponent<CrateDrop>().Particle = Asset("Particles/CrateDrop");
            var knot = Part(go, "Knot", 0, -1f);
            Box(knot, 0.5f, 0.5f, true);
            Body(knot, true);
            var cut = knot.AddComponent<RopeCrate>();
            cut.Crate = Body(crate);
            // Child 2 is the third fragment, at y -1, where the knot sits. The crate hangs at
            // -1.5.
            cut.ConnectedNode = rope.transform.GetChild(2);
        });
        Piece("TriggerSystems/Bellows", go =>
        {
            Box(go, 1f, 1f, true);
            go.AddComponent<Animator>();
            var blow = Part(go, "Blow", 0, -2f, false);
            // Starts inactive, 2 below the bellows. Bellows is handed it.
            blow.SetActive(false);
            Box(blow, 1f, 1.5f, true);
            Body(blow, true);
            blow.AddComponent<BellowsTrigger>();
            go.AddComponent<Bellows>().Trigger = blow;
        });
        Piece("TriggerSystems/Bell", go =>
        {
            Box(go, 1f, 1f, true);
            go.AddComponent<Animator>();
            Body(go);
            go.AddComponent<HingeJoint2D>();
            go.AddComponent<Bell>().Range = 2;
        });
        Piece("TriggerSystems/Fan", go =>
        {
            Box(go, 4f, 4f, true);
            var fan = go.AddComponent<Fan>();
            fan.Power = 20;
            fan.Direction = Part(go, "Wind", 0, 1, false).transform;
        });
        Piece("TriggerSystems/WaterPump", go =>
        {
            Box(go, 1f, 1f, true);
            var pump = go.AddComponent<WaterPump>();
            pump.Power = 30;
            pump.Pump = Part(go, "Nozzle", 0.6f, 0, false);
            var water = pump.Pump.AddComponent<TrailWater>();
            water.ParticleName = "WaterParticle";
            water.UseCollider = true;
            water.ColliderRadius = 0.1f;
            water.LifeTime = 2;
            water.EmissionRate = 10;
            // The splash prefab registered at the top, which carries a Destroy with a 0.5 delay.
            water.WaterBlobs = Asset("Particles/WaterSplash");
        });

        Piece("Environment/Carpet", go =>
        {
            var main = go.AddComponent<CarpetMain>();
            main.Carpet = Deck(go, "Carpet");
            main.Destination = Part(go, "Destination", 0, 0, false);
            main.Carpet.AddComponent<Carpet>().Destination = main.Destination.transform;
        });
        Piece("Environment/SPlatform", go =>
        {
            var main = go.AddComponent<SPlatformMain>();
            main.Platform = Deck(go, "SPlatform");
            main.Destination = Part(go, "Destination", 0, 0, false);
            main.Platform.AddComponent<SPlatform>().Destination = main.Destination.transform;
        });
        Piece("Environment/RopeCage", go =>
        {
            go.AddComponent<RCCage>();
            var main = go.AddComponent<RCMain>();
            main.Platform = Part(go, "Platform");
            Box(main.Platform, 2f, 0.25f);
            main.Destination = Part(go, "Destination");
            var rc = main.Platform.AddComponent<RCPlatform>();
            rc.Anim = main.Platform.AddComponent<Animator>();
            rc.Destination = main.Destination.transform;
        });
        Piece("Environment/Mill", go =>
        {
            Box(go, 2f, 2f, true);
            go.AddComponent<Mill>().MillTransform = Part(go, "Wheel").transform;
        });
        Piece("Environment/Stack", go =>
        {
            go.AddComponent<Animator>();
            Box(Part(go, "Straw", 0, 0, false), 1.5f, 1f, true).gameObject.AddComponent<Stack>();
        });
        Piece("Environment/Swing", go =>
        {
            Box(go, 1f, 1f);
            var log = Part(go, "Log", 0, -1.75f);
            log.tag = "EnvironmentC";
            Body(log);
            log.AddComponent<HingeJoint2D>();
            Box(log, 1.5f, 0.4f, true);
            log.AddComponent<Swing>();
        });
        Piece("Environment/Backet", go =>
        {
            Loose(go, 0.5f);
            go.AddComponent<SandBacket>();
        });
        foreach (var name in new[] { "Rock", "Jar", "Pumpkin" })
            Piece("Environment/" + name, go =>
            {
                Loose(go, 0.6f);
                // An undrawn child with a trigger the same size as the body, tagged like the body.
                var hit = Part(go, "Collider", 0, 0, false);
                hit.tag = "Environment";
                Box(hit, 0.6f, 0.6f, true);
            });

        Piece("Obstacles/Fire", go =>
        {
            Box(go, 0.8f, 1f, true);
            go.AddComponent<Fire>();
            go.AddComponent<SetSortingLayer>().SortingLayer = "Front";
        });
        foreach (var liquid in new[] { "Water", "Acid" })
            Piece("Obstacles/" + liquid, go =>
            {
                Box(go, 2f, 1.5f, true);
                var pool = go.AddComponent<Water_v2>();
                pool.Type = liquid;
                // "Particles/WaterBlobs" or "Particles/AcidBlobs".
                pool.BlobPrefab = Asset("Particles/" + liquid + "Blobs");
                Part(go, "Wave", 0, 0.7f).AddComponent<WaterWave>().WaveSpeed = 0.2f;
            });
        Piece("Obstacles/Saw", go =>
        {
            var saw = Part(Part(go, "Rail"), "Saw");
            Body(saw, true);
            saw.AddComponent<CircleCollider2D>().isTrigger = true;
            var blade = saw.AddComponent<Saw>();
            blade.RotationSpeed = -360;
            blade.Joint2D = saw.AddComponent<SliderJoint2D>();
        });
        Piece("Obstacles/Spikes", go =>
        {
            Box(go, 1f, 0.5f);
            go.AddComponent<Spikes>().Mechanism = Part(go, "Mechanism", 0, -0.5f).AddComponent<Animator>();
        });
        Piece<Spikes2>("Obstacles/WoodSpikes", 1f, 0.5f, false);
        Piece<BearTrap>("Obstacles/BearTrap", 0.8f, 0.3f, true, true);
        Piece("Obstacles/Death", go =>
        {
            Box(go, 0.8f, 1.5f, true);
            go.AddComponent<Animator>();
            go.AddComponent<Death>().SlashParticle = Asset("Particles/Slash");
        });
        Piece<Tar>("Obstacles/Tar", 2f, 0.3f, true);
        // The pendulum's object is its pivot; its polygon is the blade hanging below it.
        Piece("Obstacles/Pendulum", go =>
        {
            // The blade spans 2.2 to 3 units below the pivot. It is 0.6 wide at the top and 0.8 at
            // the bottom.
            go.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.3f, -2.2f), new Vector2(0.3f, -2.2f), new Vector2(0.4f, -3f), new Vector2(-0.4f, -3f) };
            go.AddComponent<Pendulum>();
        });
        Piece<Halberd>("Obstacles/Halberd", 0.5f, 2f, true);
        Piece("Obstacles/Knight", go =>
        {
            Box(go, 1f, 2f, true);
            go.AddComponent<Knight>();
            // Heights 0.7, 0 and -0.6 from the knight's centre.
            foreach (var (name, y) in new[] { ("Helmet", 0.7f), ("Armour", 0f), ("Legs", -0.6f) })
            {
                var part = Part(go, name, 0, y);
                Body(part, true);
                // All three of each part's colliders start disabled.
                part.AddComponent<CircleCollider2D>().enabled = false;
                part.AddComponent<PolygonCollider2D>().enabled = false;
                Box(Part(part, "Collider", 0, 0, false), 0.4f, 0.4f).enabled = false;
            }
        });
    }
}
