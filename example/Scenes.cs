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

    public static void BuildLevel() { BuildLevel(false); }

    /// <summary>The level scene; a survival run has no level text (nothing on its way sets a level name), so it lays its own floor.</summary>
    static void BuildLevel(bool survival)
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
        controller.Survival = survival;
        BuildPause(ui);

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
        // The feet: a sensor a little above the body's bottom, so standing on a floor does not touch it but a landing does.
        var feet = Obj("Feet", player);
        feet.transform.localPosition = new Vector3(0, -0.35f);
        Box(feet, 0.4f, 0.2f, true);
        var fall = feet.AddComponent<PlayerFallController>();
        fall.Pl = pc;
        fall.Player = player.transform;
        var arrow = Obj("FallArrow").AddComponent<FallArrow>();
        arrow.transform.position = new Vector3(0, 3);
        arrow.ThisSpriteRenderer = arrow.gameObject.AddComponent<SpriteRenderer>();
        arrow.ThisSpriteRenderer.enabled = false;
        arrow.King = player.transform;
        arrow.HeigthToShow = 3;

        var crowdGo = Obj("Crowd", null, false);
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
            var floor = Obj("Floor", Built["StaticLevel"]);
            Ground(floor);
            floor.transform.position = new Vector3(90, -1);
            floor.transform.localScale = new Vector3(200, 1, 1);
            Object.Instantiate(Asset("Backgrounds/Background" + LevelController.SeasonId)).name = "Background";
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
        Label<UITexture>("FinishMenuButton", root.FinishPopup).gameObject.AddComponent<GameToMenuButton>().ButtonType = GameToMenuButton.MenuButtomType.LevelFinish;
        var coin = Label<UITexture>("FinishCoin", root.FinishPopup);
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
        var menu = Obj("PauseMenu", null, false);
        var pm = menu.AddComponent<GamePauseMenu>();
        pm.LevelName = Label<UILabel>("PauseLevel", menu);
        pm.PauseText = Label<UILabel>("PauseText", menu);
        pm.PauseText.gameObject.AddComponent<TextLoad>().Key = "%PAUSE0%";
        var back = Label<UITexture>("PauseBack", menu).gameObject;
        var fade = Tween<TweenAlpha>(back);
        back.AddComponent<TweenPauseBackground>();
        var cloud = Obj("PauseCloud", menu);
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
        for (int i = 0; i < 2; i++) cards[i].AddComponent<FUEScrollElement>().LinkedElement = cards[1 - i];
        gallery.SelectedElement = cards[0];
        var resume = MenuButton<GameResumeButton>("Resume", menu);
        resume.Activate = ui;
        resume.Deactivate = menu;
        resume.Pmc = clouds;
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
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y);
        if (drawn) go.AddComponent<SpriteRenderer>();
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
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
        Box(go, 1f, 0.5f);
    }

    // A platform the king rides: a solid deck and, just above it, the zone his feet stay in.
    static GameObject Deck(GameObject parent, string name)
    {
        var deck = Part(parent, name);
        Box(deck, 2f, 0.25f);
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
            var id = i.ToString();
            Engine.Prefab("Prefabs/FUE/" + id, go =>
            {
                go.transform.position = new Vector3(2.5f, 0);
                Box(go, 1f, 8f, true);
                go.AddComponent<ShowFUE>().Id = id;
            });
        }

        Engine.Prefab("Prefabs/StaticLevel/Floor", Ground);
        Piece("StaticLevel/Wall", go =>
        {
            go.tag = "Level";
            Box(go, 1f, 1.5f);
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
        Piece("TriggerSystems/Ramp", go =>
        {
            Box(go, 1f, 1f, true);
            go.AddComponent<Animator>();
            var axis = Part(go, "Axis");
            axis.transform.localEulerAngles = new Vector3(0, 0, 9);
            Box(axis, 2f, 0.2f);
            go.AddComponent<Ramp>().AxisCollider = axis.transform;
        });
        Piece<Ramp02>("TriggerSystems/RampJump", 1f, 1f, true);
        Piece("TriggerSystems/RopeCrate", go =>
        {
            var rope = Part(go, "Rope", 0, 0, false);
            rope.AddComponent<LineRenderer>();
            rope.AddComponent<RopeRenderer>().chains = 3;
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
            cut.ConnectedNode = rope.transform.GetChild(2);
        });
        Piece("TriggerSystems/Bellows", go =>
        {
            Box(go, 1f, 1f, true);
            go.AddComponent<Animator>();
            var blow = Part(go, "Blow", 0, -2f, false);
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
        Piece("Obstacles/Pendulum", go =>
        {
            go.AddComponent<PolygonCollider2D>();
            go.AddComponent<Pendulum>();
        });
        Piece<Halberd>("Obstacles/Halberd", 0.5f, 2f, true);
        Piece("Obstacles/Knight", go =>
        {
            Box(go, 1f, 2f, true);
            go.AddComponent<Knight>();
            foreach (var (name, y) in new[] { ("Helmet", 0.7f), ("Armour", 0f), ("Legs", -0.6f) })
            {
                var part = Part(go, name, 0, y);
                Body(part, true);
                part.AddComponent<CircleCollider2D>().enabled = false;
                part.AddComponent<PolygonCollider2D>().enabled = false;
                Box(Part(part, "Collider", 0, 0, false), 0.4f, 0.4f).enabled = false;
            }
        });
    }
}
