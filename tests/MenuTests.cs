using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    public class Spawned : MonoBehaviour
    {
        public static readonly List<string> Log = new List<string>();
        void Awake() { Log.Add(name + transform.position.x); }
    }

    static MenuScrollButton[] Buttons() { return Get("MenuView").GetComponent<ScrollMenuMain>().Buttons; }
    static string Slots() { return string.Join(",", Buttons().Select(b => b.CurrentPosition)); }
    static AudioSource Music() { return Get("Music").GetComponent<AudioSource>(); }
    static void Esc() { Engine.PressKey(KeyCode.Escape); Run(0.1f); }

    static void Click(string name, float wait = 0.4f)
    {
        Engine.Click(Get(name));
        Run(wait);
    }

    static void BuildSettings()
    {
        Engine.Build(() =>
        {
            var panel = Scenes.Obj("Panel");
            Scenes.Obj("Gear").AddComponent<SettingsButton>().Panel = Scenes.Tween<TweenPosition>(panel);
            Scenes.Obj("Sound", panel).AddComponent<SettingsSoundButton>().StateIndicator = Scenes.Obj("Muted", panel, false);
            var text = Scenes.Obj("Label", panel);
            text.AddComponent<UILabel>();
            var load = text.AddComponent<TextLoad>();
            load.Key = "%CAMPAIGN%";
            var lang = Scenes.Obj("Lang", panel).AddComponent<LanguageButton>();
            lang.LangIcon = lang.gameObject.AddComponent<UITexture>();
            lang.Change = new[] { load };
        });
        Engine.Step(Frame);
    }

    static string Label(string name) { return Get(name).GetComponent<UILabel>().text; }
    static string Icon() { return Get("Lang").GetComponent<UITexture>().mainTexture.name; }

    [Fact]
    public void SideClicksScrollTheCarouselAndACentreClickOpensItsView()
    {
        OpenMenu();
        Assert.True(Music().isPlaying);
        Assert.Equal("menu", Music().clip.name);
        Click("FameHallButton", 1.2f);
        Assert.Equal("-1,0,1", Slots());
        Assert.Equal(new Vector3(-300, 0), Get("CampaignButton").transform.localPosition);
        Assert.Equal(Vector3.zero, Get("SurvivalButton").transform.localPosition);
        Assert.Equal(-10, Get("SurvivalButton").GetComponent<UI2DSprite>().depth);
        Assert.Equal(-100, Get("FameHallButton").GetComponent<UI2DSprite>().depth);
        Click("FameHallButton");
        Assert.Equal("-2,-1,0", Slots());
        Click("SurvivalButton");
        Assert.Equal("-1,0,1", Slots());
        Click("SurvivalButton");
        Assert.True(Get("Survival").activeSelf);
        Assert.False(Get("Main").activeSelf);
    }

    [Fact]
    public void CampaignOpensTheComicOnlyTheFirstTimeAndFameHallItsView()
    {
        OpenMenu();
        Click("CampaignButton");
        Assert.True(Get("Comics").activeSelf);
        Assert.False(Get("Main").activeSelf);
        Get("Comics").SetActive(false);
        Get("Main").SetActive(true);
        Click("CampaignButton");
        Assert.True(Get("SeasonSelect").activeSelf);
        Assert.False(Get("Comics").activeSelf);
        Get("SeasonSelect").SetActive(false);
        Get("Main").SetActive(true);
        Click("FameHallButton");
        Click("FameHallButton");
        Click("FameHallButton");
        Assert.True(Get("HallOfFame").activeSelf);
        Assert.False(Get("Main").activeSelf);
    }

    [Fact]
    public void CarouselOutOfRangeRecentresOnlyOnceTheTouchEnds()
    {
        OpenMenu();
        var b = Buttons();
        Engine.MouseDown(Vector2.zero);
        Engine.Step(Frame);
        for (int i = 0; i < 3; i++) b[i].CurrentPosition = i + 1;
        Run(1f);
        Assert.Equal("1,2,3", Slots());
        Engine.MouseUp();
        Run(1.2f);
        Assert.Equal("0,1,2", Slots());
        Assert.Equal(new Vector3(600, 0), b[2].transform.localPosition);
        for (int i = 0; i < 3; i++) b[i].CurrentPosition = i - 3;
        Run(0.4f);
        Assert.Equal("-2,-1,0", Slots());
    }

    [Fact]
    public void EscapeTogglesTheExitPopupAndClosesCreditsShownInTheChosenLanguage()
    {
        OpenMenu();
        Engine.Build(() =>
        {
            var exit = Get("ExitPopup").AddComponent<ExitPopupController>();
            exit.Music = Music();
            exit.MainScreen = Get("MenuView");
            foreach (var n in new[] { "Yes", "No" })
            {
                Scenes.Obj(n, exit.gameObject).AddComponent<UITexture>();
                Get(n).AddComponent<ExitPopupButton>().Controller = exit;
            }
            var credits = Get("Credits");
            Scenes.Tween<TweenPosition>(credits);
            credits.AddComponent<UILabel>();
            credits.AddComponent<Credits>();
            var info = Scenes.Obj("Info", Get("MenuView")).AddComponent<SimpleButton>();
            info.Activate = credits;
            info.Deactivate = Get("MenuView");
        });
        Engine.Step(Frame);
        Esc();
        Assert.True(Get("ExitPopup").activeSelf);
        Assert.False(Get("MenuView").activeSelf);
        Assert.Equal(0f, Music().volume);
        Esc();
        Assert.False(Get("ExitPopup").activeSelf);
        Assert.True(Get("MenuView").activeSelf);
        Esc();
        Click("No");
        Assert.False(Get("ExitPopup").activeSelf);
        Assert.True(Get("MenuView").activeSelf);
        Assert.Equal(1f, Music().volume);

        GameController.OptLangId = 1;
        Click("Info");
        Assert.False(Get("MenuView").activeSelf);
        Assert.StartsWith("Геймдизайн и программирование", Label("Credits"));
        Esc();
        Assert.False(Get("Credits").activeSelf);
        Assert.True(Get("MenuView").activeSelf);
        Assert.False(Get("ExitPopup").activeSelf);
        Esc();
        Click("Yes");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MenuFlashesThundersLinksMoreGamesAndShowsTheVersion()
    {
        Spawned.Log.Clear();
        Engine.Prefab("Particles/Flash", g => g.AddComponent<Spawned>());
        Engine.Prefab(SoundData.UIMenuThunderHit, g => g.AddComponent<Spawned>());
        string url = null;
        Application.OpenURLHandler = u => url = u;
        Application.ExternalCallHandler = (f, a) =>
        {
            if (f == "initMoreGamesButton") GameObject.Find("JSCallback").SendMessage("CallbackFromMoreGamesButtonJS", "{\"data\":\"http://more.example\"}");
        };
        OpenMenu();
        Animator cloud = null;
        Engine.Build(() =>
        {
            var more = Scenes.Obj("MoreGames", Get("Main")).AddComponent<MoreGames>();
            more.Cloud = cloud = more.gameObject.AddComponent<Animator>();
            Scenes.Obj("Version", Get("Main")).AddComponent<UILabel>().gameObject.AddComponent<VersionText>();
        });
        var start = Time.time;
        Assert.True(Until(() => cloud.GetBool("Boom"), 8f));
        Assert.InRange(Time.time - start, 5f, 7.6f);
        Assert.Single(Spawned.Log, "menuthunderhit(Clone)0");
        Assert.True(Until(() => !cloud.GetBool("Boom"), 0.6f));
        var flashes = Spawned.Log.Where(s => s.StartsWith("Flash")).ToList();
        Assert.InRange(flashes.Count, 2, 8);
        Assert.All(flashes, f => Assert.Contains(f, new[] { "Flash(Clone)-2", "Flash(Clone)0", "Flash(Clone)2" }));
        Assert.True(Until(() => Spawned.Log.Where(f => f.StartsWith("Flash")).Distinct().Count() == 3, 60f));
        Assert.Equal("1.0.0", Label("Version"));
        Engine.Click(Get("MoreGames"));
        Assert.Equal("http://more.example", url);
        ArenaPlug.MoreGamesLink = null;
    }

    [Fact]
    public void MenuAnimationsStepTheirFramesAndTheAirshipTurnsBack()
    {
        OpenMenu();
        var s = new[] { Resources.Load<Sprite>("f/0"), Resources.Load<Sprite>("f/1"), Resources.Load<Sprite>("f/2") };
        var b = Buttons();
        Airship ship = null;
        Engine.Build(() =>
        {
            var button = Get("CampaignButton").AddComponent<ScrollButtonAnimation>();
            button.Sprites = s;
            button.Time = 1f;
            var king = Scenes.Obj("King", Get("Main"));
            king.AddComponent<UI2DSprite>();
            king.AddComponent<Animator>();
            var k = king.AddComponent<MenuAnimatedKing>();
            k.Sprites = s;
            k.Time = 1f;
            k.FirstButton = b[0];
            k.LastButton = b[2];
            Scenes.Obj("Torch", Get("Main")).AddComponent<UI2DSprite>();
            var torch = Get("Torch").AddComponent<UI2DSpriteAnimation>();
            torch.Sprites = s;
            torch.Delay = 1f;
            var tp = Scenes.Obj("Airship", Get("Main")).AddComponent<TweenPosition>();
            tp.from = new Vector3(-900, 100);
            tp.to = new Vector3(900, 200);
            ship = tp.gameObject.AddComponent<Airship>();
        });
        System.Func<string, Sprite> frame = n => Get(n).GetComponent<UI2DSprite>().nextSprite;
        Run(1.5f);
        Assert.All(new[] { "CampaignButton", "King", "Torch" }, n => Assert.Same(s[1], frame(n)));
        Get("Torch").SetActive(false);
        Click("SurvivalButton", 2f);
        Assert.Same(s[1], frame("CampaignButton"));
        Assert.Same(s[0], frame("King"));
        Assert.Equal(-1, Get("King").GetComponent<Animator>().GetInteger("FirstPos"));
        Assert.Equal(1, Get("King").GetComponent<Animator>().GetInteger("LastPos"));
        Get("Torch").SetActive(true);
        Run(1.2f);
        Assert.Same(s[2], frame("Torch"));

        ship.RestartAnimation();
        var t = ship.GetComponent<TweenPosition>();
        Assert.Equal(900f, t.from.x);
        Assert.Equal(-900f, t.to.x);
        Assert.InRange(t.to.y, 75f, 300f);
        Assert.Equal(-1f, ship.transform.localScale.x);
        Assert.True(t.enabled);
    }

    [Fact]
    public void GearOpensSettingsSoundTogglesAndLanguageCyclesAllSaved()
    {
        Boot();
        BuildSettings();
        Assert.Equal("Campaign", Label("Label"));
        Assert.Equal("0", Icon());
        Click("Gear", 0.5f);
        Assert.NotNull(Get("Gear").GetComponent<iTween>());
        Click("Gear", 0.7f);
        Assert.Equal(new Vector3(0, 180), Get("Panel").transform.localPosition);
        Click("Gear", 1.2f);
        Assert.Equal(new Vector3(0, -150), Get("Panel").transform.localPosition);

        Click("Sound", 0);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Get("Muted").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("OptSound", 1));
        Click("Sound", 0);
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(Get("Muted").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("OptSound"));

        var seen = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            Click("Lang", 0);
            seen.Add(GameController.OptLangId + Icon() + PlayerPrefs.GetInt("OptLangId") + Label("Label"));
        }
        Assert.Equal(new[] { "111Кампания", "222Кампанiя", "000Campaign" }, seen);
    }

    [Fact]
    public void SettingsSurviveARestartAndThePauseSoundButtonFollowsThem()
    {
        Boot();
        BuildSettings();
        Click("Sound", 0);
        Click("Lang", 0);
        Engine.PauseApp(true);
        Assert.Empty(Engine.Errors);
        Engine.Reset();
        TextData.Data.Clear();
        Scenes.Register();
        Boot();
        Assert.Equal(0f, AudioListener.volume);
        BuildSettings();
        Assert.True(Get("Muted").activeSelf);
        Assert.Equal("1", Icon());
        Assert.Equal("Кампания", Label("Label"));

        Texture on = Resources.Load<Texture2D>("i/on"), off = Resources.Load<Texture2D>("i/off");
        Engine.Build(() =>
        {
            var go = Scenes.Obj("GameSound");
            go.AddComponent<UITexture>();
            Scenes.Tween<TweenRotation>(go);
            Scenes.Tween<TweenScale>(go);
            var gs = go.AddComponent<GameSoundButton>();
            gs.On = (Texture2D)on;
            gs.Off = (Texture2D)off;
        });
        var tex = Get("GameSound").GetComponent<UITexture>();
        Assert.Same(off, tex.mainTexture);
        Click("GameSound", 0);
        Assert.Same(on, tex.mainTexture);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("OptSound"));
        Click("GameSound", 0);
        Assert.Same(off, tex.mainTexture);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("OptSound"));
    }

    [Fact]
    public void ComicShowsFiveTimedSlidesMarksItViewedThenSeasonSelect()
    {
        OpenMenu();
        Engine.Click(Get("CampaignButton"));
        var start = Time.time;
        Assert.Equal(1, PlayerPrefs.GetInt("CampaignComicsViewed"));
        Assert.Equal(0f, Music().pitch);
        Assert.True(Get("Slide0").activeSelf);
        // Each wait ends on a frame, so the slides may come up to a frame late per wait.
        var at = new[] { 7f, 14.5f, 21.5f, 31.5f, 42.04f };
        for (int i = 0; i < 5; i++)
        {
            Assert.True(Until(() => (i < 4 ? Get("Slide" + (i + 1)) : Get("SeasonSelect")).activeSelf, 12f));
            Assert.InRange(Time.time - start, at[i] - 0.01f, at[i] + 0.5f);
        }
        Assert.False(Get("Comics").activeSelf);
        Assert.False(Get("SkipButton").activeSelf);
        Assert.Equal(1f, Music().pitch);
    }

    [Fact]
    public void ComicSkipShowsAfterATapAndStopsTheComic()
    {
        OpenMenu();
        Click("CampaignButton", 8f);
        Assert.False(Get("SkipButton").activeSelf);
        Engine.MouseDown(new Vector2(960, 540));
        Engine.Step(Frame);
        Engine.MouseUp();
        Assert.True(Get("SkipButton").activeSelf);
        Click("SkipButton", 0);
        Assert.True(Get("SeasonSelect").activeSelf);
        Assert.False(Get("Comics").activeSelf);
        Assert.Equal(1f, Music().pitch);
        Get("SeasonSelect").SetActive(false);
        Run(36f);
        Assert.False(Get("SeasonSelect").activeSelf);
    }
}
