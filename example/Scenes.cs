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
    }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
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

    public static GameObject Asset(string path) { return Resources.Load<GameObject>(path); }

    static T Label<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static void BuildSplash()
    {
        Obj("SplashScreen").AddComponent<SplashScreen>();
        var container = Obj("Container", null, false);
        Obj("LivesManager", container).AddComponent<LivesManager>();
        Obj("AchievementController", container).AddComponent<AchievementController>();
        Obj("AdsManager", container).AddComponent<AdsManager>();
        Obj("IapManager", container).AddComponent<IapManager>();
        Obj("JSCallback", container).AddComponent<JSCallback>();

        var popup = Obj("GetLivesPopup", container).AddComponent<UIGetLivesPopup>();
        popup.visibleObject = Obj("GetLivesVisible", popup.gameObject, false);
        popup.livesCount = Label<UILabel>("GetLivesCount", popup.visibleObject);
        popup.watchAdsButton = Obj("WatchAdsButton", popup.visibleObject);
        popup.camera = Obj("PopupCamera", popup.gameObject);

        var beldedor = Obj("Beldedor").AddComponent<Beldedor>();
        beldedor.BuildNumber = "1.0.0";
        beldedor.Container = container;
    }

    static void BuildMenuLoadScreen()
    {
        Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
        var screen = Obj("MenuLoadScreen").AddComponent<MenuLoadScreen>();
        screen.King = Obj("LoadKing", screen.gameObject).transform;
        screen.KingAnimator = screen.King.gameObject.AddComponent<Animator>();
        screen.CowAnimator = Obj("LoadCow", screen.gameObject).AddComponent<Animator>();
        screen.StampAnimator = Obj("Stamp", screen.gameObject).AddComponent<Animator>();
        Obj("StampPoint", screen.StampAnimator.gameObject);
        screen.GoldBarView = Label<UIPanel>("GoldBar", screen.gameObject);
        screen.StampParticle = Asset("Particles/StampParticle");
    }

    static void BuildMenu()
    {
        Obj("Camera").AddComponent<Camera>().tag = "MainCamera";
        var music = Obj("Music").AddComponent<AudioSource>();
        var init = Obj("MenuInit").AddComponent<MenuInit>();

        var main = Obj("Main", null, false);
        var season = Obj("SeasonSelect", null, false);
        var season1 = Obj("Season1", null, false);
        init.Main = main;
        init.SeasonSelect = season;
        init.Season1 = season1;
        init.Season2 = Obj("Season2", null, false);
        init.Survival = Obj("Survival", null, false);

        var screen = main.AddComponent<MainScreen>();
        screen.MainMusic = music;
        screen.FlashPositions = Obj("FlashPositions", main).transform;
        for (int i = 0; i < 3; i++) Obj("Flash" + i, screen.FlashPositions.gameObject).transform.localPosition = new Vector3(i * 2 - 2, 3);
        screen.FlashParticle = Asset("Particles/Flash");
        screen.ExitPopupView = Obj("ExitPopup", null, false);
        screen.CreditsView = Obj("Credits", null, false);
        screen.UserName = Label<UILabel>("UserName", main);
        screen.MenuView = Obj("MenuView", main);

        var smm = screen.MenuView.AddComponent<ScrollMenuMain>();
        smm.ThisView = main;
        smm.SeasonSelectView = season;
        smm.SurvivalView = init.Survival;
        smm.HallOfFameView = Obj("HallOfFame", null, false);
        smm.ComicsView = Obj("Comics", null, false);
        var positions = Obj("Positions", screen.MenuView).transform;
        for (int p = -2; p <= 2; p++) Obj(p.ToString(), positions.gameObject).transform.localPosition = new Vector3(p * 300, 0);
        var names = new[] { "CampaignButton", "SurvivalButton", "FameHallButton" };
        smm.Buttons = new MenuScrollButton[3];
        for (int i = 0; i < 3; i++)
        {
            var button = Obj(names[i], screen.MenuView);
            button.AddComponent<UI2DSprite>();
            Tween<TweenPosition>(button);
            Tween<TweenScale>(button);
            smm.Buttons[i] = button.AddComponent<MenuScrollButton>();
            smm.Buttons[i].CurrentPosition = i;
            smm.Buttons[i].Positions = positions;
            smm.Buttons[i].Smm = smm;
        }
        foreach (var b in smm.Buttons) b.ButtonsArray = smm.Buttons;

        BuildComics(smm.ComicsView, music, season);
        BuildSeasonSelect(season, main, season1, music);
        BuildLevelSelect(season1, season);
    }

    static void BuildComics(GameObject view, AudioSource music, GameObject next)
    {
        view.AddComponent<AudioSource>();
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

    static void BuildSeasonSelect(GameObject view, GameObject main, GameObject season1, AudioSource music)
    {
        var sss = view.AddComponent<SeasonSelectScroll>();
        sss.MainMenuView = main;
        sss.MainMusic = music;
        sss.CameraTweenPosition = Tween<TweenPosition>(Obj("SeasonCamera", view));
        sss.KingTweenPosition = Tween<TweenPosition>(Obj("SeasonKing", view));
        sss.CameraPositions = Obj("CameraPositions", view).transform;
        sss.KingPositions = Obj("KingPositions", view).transform;
        for (int s = 1; s <= 2; s++)
        {
            Obj(s.ToString(), sss.CameraPositions.gameObject).transform.localPosition = new Vector3(0, (s - 1) * 700);
            Obj(s.ToString(), sss.KingPositions.gameObject).transform.localPosition = new Vector3(0, (s - 1) * 700 - 200);
        }
        sss.Clouds = new[] { Obj("Cloud1", view) };
        var rope = Obj("Rope", view);
        rope.AddComponent<UI2DSprite>();
        sss.ContainerRopeAnimator = rope.AddComponent<ContainerRopeAnimator>();
        sss.ContainerRopeAnimator.Sprites = new[] { Resources.Load<Sprite>("Images/UI/Rope/0"), Resources.Load<Sprite>("Images/UI/Rope/1") };

        var button = Obj("Season1Button", view);
        Tween<TweenRotation>(button);
        var ssb = button.AddComponent<SeasonSelectButton>();
        ssb.Sss = sss;
        ssb.SeasonId = 1;
        ssb.Activate = season1;
        ssb.Deactivate = view;
        ssb.ClickSound = Asset(SoundData.UIButtonClick);
    }

    static void BuildLevelSelect(GameObject view, GameObject seasonSelect)
    {
        view.AddComponent<LevelSelectBackAndroidButton>().SeasonSelectView = seasonSelect;
        var levels = Obj("Levels", view);
        var scroll = levels.AddComponent<LevelScroll>();
        scroll.Season = 1;
        scroll.Pages = 10;
        scroll.Tp = Tween<TweenPosition>(levels);
        scroll.Positions = new Vector3[10];
        for (int p = 0; p < 10; p++) scroll.Positions[p] = new Vector3(-1500 * p, 0);
        var indicator = Obj("PageIndicator", view);
        scroll.Indicator = indicator.AddComponent<ScrollIndicator>();
        scroll.Indicator.Number = Label<UILabel>("PageNumber", indicator);
        scroll.RightButton = Obj("RightArrow", view);
        scroll.LeftButton = Obj("LeftArrow", view);
        for (int l = 1; l <= 10; l++)
        {
            var button = Obj("1-" + l, levels);
            button.AddComponent<UITexture>();
            Label<UITexture>("Image", button);
            button.AddComponent<LevelSelectButton>();
        }
    }

    public static void BuildLevel()
    {
        var cameraGo = Obj("Camera");
        cameraGo.tag = "MainCamera";
        cameraGo.transform.position = new Vector3(5.2f, 0, -10);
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

        var player = Obj("Player", null, false);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 1f);
        var pc = player.AddComponent<PlayerController>();
        pc.King = Obj("King", player);
        pc.King.AddComponent<Animator>();
        pc.LvlController = controller;
        pc.ImpactParticle = Asset("Particles/Impact");
        camera.Target = player.transform;

        var crowdGo = Obj("Crowd", null, false);
        crowdGo.AddComponent<Rigidbody2D>().isKinematic = true;
        var crowdCollider = crowdGo.AddComponent<BoxCollider2D>();
        crowdCollider.isTrigger = true;
        crowdCollider.size = new Vector2(2f, 2f);
        pc.Crowd = crowdGo.AddComponent<Crowd>();
        pc.Crowd.King = player.transform;

        var bar = Obj("ProgressBar", ui).AddComponent<GameProgressBar>();
        bar.KingAnchor = Obj("KingMark", bar.gameObject).AddComponent<UIAnchor>();
        bar.CrowdAnchor = Obj("CrowdMark", bar.gameObject).AddComponent<UIAnchor>();
        bar.KingBack = Obj("KingBack", bar.gameObject).transform;
        bar.CrowdBack = Obj("CrowdBack", bar.gameObject).transform;
        bar.KingTransform = player.transform;
        bar.CrowdTransform = crowdGo.transform;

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
        Label<UITexture>("FinishMenuButton", root.FinishPopup).gameObject.AddComponent<GameToMenuButton>().ButtonType = GameToMenuButton.MenuButtomType.LevelFinish;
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

    /// <summary>The prefabs that level 1-1 places, and the season's background.</summary>
    public static void RegisterLevelPrefabs()
    {
        Engine.Prefab("Prefabs/StaticLevel/Floor", go =>
        {
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<BoxCollider2D>().size = new Vector2(1f, 0.5f);
        });
        Engine.Prefab("Prefabs/Decorations/Barrel", go =>
        {
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Animator>();
            go.AddComponent<dec_barrel02>();
        });
        Engine.Prefab("Prefabs/SpecialItems/Gift", go =>
        {
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<BoxCollider2D>().isTrigger = true;
            go.AddComponent<SpecialItem>();
        });
        Engine.Prefab("Prefabs/TriggerSystems/FinishDoor", go =>
        {
            var door = go.AddComponent<BoxCollider2D>();
            door.isTrigger = true;
            door.size = new Vector2(1f, 3f);
            go.AddComponent<EndLevel>();
        });
        Engine.Prefab("Backgrounds/Background1", go =>
        {
            var back = go.AddComponent<Background>();
            back.Env = new[] { Resources.Load<Sprite>("Images/Backgrounds/Season1") };
            back.Distance = 10f;
            back.SpeedMultiplier = 0.1f;
        });
    }
}
