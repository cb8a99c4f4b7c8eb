/*
 * Tests the menu scene, which each test opens through OpenMenu after a boot. The carousel's three
 * buttons keep a slot number each, read as a comma-joined string, and a Click helper runs a fixed
 * wait after each click so tweens can settle. Other tests drive the escape key, the exit popup and
 * credits, the settings panel with its saved sound and language, the timed comic slides, and the
 * thunder effect. The thunder test counts spawned prefabs through a Spawned component added to
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Added to chosen prefabs so each copy records its name and x on creation. The log is static,
    /// so the test clears it first.
    /// </summary>
    public class Spawned : MonoBehaviour
    {
        public static readonly List<string> Log = new List<string>();
        /// <summary>
        /// For example, a flash created at x -2 logs "Flash(Clone)-2".
        /// </summary>
        void Awake() { Log.Add(name + transform.position.x); }
    }

    static MenuScrollButton[] Buttons() { return Get("MenuView").GetComponent<ScrollMenuMain>().Buttons; }
    /// <summary>
    /// For example, "-1,0,1" when the second button is centred.
    /// </summary>
    static string Slots() { return string.Join(",", Buttons().Select(b => b.CurrentPosition)); }
    static AudioSource Music() { return Get("Music").GetComponent<AudioSource>(); }
    static void Esc() { Engine.PressKey(KeyCode.Escape); Run(0.1f); }

    /// <summary>
    /// Clicks, then runs the given time (0.4 s by default) so the carousel or panel can finish
    /// moving.
    /// </summary>
    static void Click(string name, float wait = 0.4f)
    {
        Engine.Click(Get(name));
        Run(wait);
    }

    static string Label(string name) { return Get(name).GetComponent<UILabel>().text; }
    static string Icon() { return Get("Lang").GetComponent<UITexture>().mainTexture.name; }
    static string Sprite(string name) { return Get(name).GetComponent<UI2DSprite>().nextSprite.name; }

    [Fact]
    public void SideClicksScrollTheCarouselAndACentreClickOpensItsView()
    {
        OpenMenu();
        Assert.True(Music().isPlaying);
        Assert.Equal("menu", Music().clip.name);
        Click("FameHallButton", 1.2f);
        // The slots sit 300 apart: slot -1 is at x -300 and slot 0 is at the centre. The centred
        // button is drawn at depth -10 and a side button at -100.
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
        // From the starting slots, the first FameHall click gives "-1,0,1", the second gives
        // "-2,-1,0" and the third, on the centred button, opens its view.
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
        // The touch is held, so slots forced out of range stay as they are until it ends.
        Engine.MouseDown(Vector2.zero);
        Engine.Step(Frame);
        for (int i = 0; i < 3; i++) b[i].CurrentPosition = i + 1;
        Run(1f);
        Assert.Equal("1,2,3", Slots());
        // Two presses open and close the exit popup. This must not move the buttons while the
        // touch is held.
        Esc();
        Esc();
        Assert.Equal(new Vector3(600, 0), b[2].transform.localPosition);
        Engine.MouseUp();
        Run(1.2f);
        // After release the slots come back to "0,1,2". Slot 2 is still at 600, which is 2 * 300.
        Assert.Equal("0,1,2", Slots());
        Assert.Equal(new Vector3(600, 0), b[2].transform.localPosition);
        // With no touch held, out-of-range slots recentre within 0.4 s.
        for (int i = 0; i < 3; i++) b[i].CurrentPosition = i - 3;
        Run(0.4f);
        Assert.Equal("-2,-1,0", Slots());
    }

    [Fact]
    public void EscapeTogglesTheExitPopupAndClosesCreditsShownInTheChosenLanguage()
    {
        OpenMenu();
        Esc();
        Assert.True(Get("ExitPopup").activeSelf);
        Assert.False(Get("MenuView").activeSelf);
        // Opening the exit popup mutes the menu music, and closing it in either way restores it.
        Assert.Equal(0f, Music().volume);
        Esc();
        Assert.False(Get("ExitPopup").activeSelf);
        Assert.True(Get("MenuView").activeSelf);
        Assert.Equal(1f, Music().volume);
        Esc();
        Click("No");
        Assert.False(Get("ExitPopup").activeSelf);
        Assert.True(Get("MenuView").activeSelf);
        Assert.Equal(1f, Music().volume);

        // The language is set directly, before Credits opens, so the credits text comes out in
        // language 1.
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
    public void MenuFlashesThundersAndShowsTheVersion()
    {
        Spawned.Log.Clear();
        // Both prefabs gain Spawned before the menu loads, so every copy is logged.
        Engine.Prefab("Particles/Flash", g => g.AddComponent<Spawned>());
        Engine.Prefab(SoundData.UIMenuThunderHit, g => g.AddComponent<Spawned>());
        OpenMenu();
        var cloud = Get("ThunderCloud").GetComponent<Animator>();
        var start = Time.time;
        Assert.True(Engine.RunUntil(() => cloud.GetBool("Boom"), 8f, 0.1f));
        // The first Boom comes between 5 and 7.6 s after the menu opens, and brings exactly one
        // thunder sound at x 0.
        Assert.InRange(Time.time - start, 5f, 7.6f);
        Assert.Single(Spawned.Log, "menuthunderhit(Clone)0");
        Assert.True(Engine.RunUntil(() => !cloud.GetBool("Boom"), 0.6f, 0.1f));
        var flashes = Spawned.Log.Where(s => s.StartsWith("Flash")).ToList();
        Assert.InRange(flashes.Count, 2, 8);
        // Each flash appears at x -2, 0 or 2, and over up to 60 s all three positions show up.
        Assert.All(flashes, f => Assert.Contains(f, new[] { "Flash(Clone)-2", "Flash(Clone)0", "Flash(Clone)2" }));
        Assert.True(Engine.RunUntil(() => Spawned.Log.Where(f => f.StartsWith("Flash")).Distinct().Count() == 3, 60f, 0.1f));
        Assert.Equal("1.0.0", Label("Version"));
    }

    [Fact]
    public void MenuAnimationsStepTheirFramesAndTheAirshipTurnsBack()
    {
        OpenMenu();
        Engine.Run(0.3f, 0.1f);
        Assert.All(new[] { "CampaignButton", "MenuKing", "Torch" }, n => Assert.Equal("3", Sprite(n)));
        // The torch is switched off during the carousel move so its reset to frame 0 can be seen
        // on reactivation.
        Get("Torch").SetActive(false);
        Engine.Click(Get("SurvivalButton"));
        Engine.Run(1f, 0.1f);
        var campaign = Sprite("CampaignButton");
        Engine.Run(0.5f, 0.1f);
        Assert.Equal(campaign, Sprite("CampaignButton"));
        Assert.Equal("2", Sprite("MenuKing"));
        Assert.Equal(-1, Get("MenuKing").GetComponent<Animator>().GetInteger("FirstPos"));
        Assert.Equal(1, Get("MenuKing").GetComponent<Animator>().GetInteger("LastPos"));
        Get("Torch").SetActive(true);
        Engine.Run(0.1f, 0.1f);
        Assert.Equal("0", Sprite("Torch"));

        var ship = Get("Airship").transform;
        var flight = ship.GetComponent<TweenPosition>();
        // After 40 s the airship's tween has been turned around: it runs from 1200 to -1200, the
        // ship is mirrored and the tween is still on.
        Engine.Run(40f, 0.5f);
        Assert.Equal(1200f, flight.from.x);
        Assert.Equal(-1200f, flight.to.x);
        Assert.InRange(flight.to.y, 75f, 300f);
        Assert.Equal(-1f, ship.localScale.x);
        Assert.True(flight.enabled);
    }

    [Fact]
    public void GearOpensSettingsSoundTogglesAndLanguageCyclesAllSaved()
    {
        OpenMenu();
        Assert.Equal("Campaign", Label("CampaignLabel"));
        Assert.Equal("0", Icon());
        Click("Gear", 0.5f);
        // A single click on the gear starts an iTween on it.
        Assert.NotNull(Get("Gear").GetComponent<iTween>());
        Click("Gear", 0.7f);
        Assert.Equal(new Vector3(0, 180), Get("SettingsPanel").transform.localPosition);
        Click("Gear", 1.2f);
        Assert.Equal(new Vector3(0, -150), Get("SettingsPanel").transform.localPosition);

        Click("Sound", 0);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Get("Muted").activeSelf);
        // The default of 1 in the read means this passes only if a 0 was actually saved.
        Assert.Equal(0, PlayerPrefs.GetInt("OptSound", 1));
        Click("Sound", 0);
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(Get("Muted").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("OptSound"));

        var seen = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            Click("Lang", 0);
            // Each entry joins the language id, the icon name, the saved id and two labels. For
            // example, "111Кампания" comes from id 1, icon 1, saved 1 and the campaign label.
            seen.Add(GameController.OptLangId + Icon() + PlayerPrefs.GetInt("OptLangId") + Label("CampaignLabel") + Label("Info2Name"));
        }
        Assert.Equal(new[] { "111Кампания" + TextData.Data["%CHAR2_NAME%_1"], "222Кампанiя" + TextData.Data["%CHAR2_NAME%_2"], "000Campaign" + TextData.Data["%CHAR2_NAME%_0"] }, seen);
    }

    [Fact]
    public void SettingsSurviveARestart()
    {
        OpenMenu();
        Click("Sound", 0);
        Click("Lang", 0);
        // Pausing the app comes before the restart. The test expects the sound and language
        // settings to survive it.
        Engine.PauseApp(true);
        // Errors are checked before Reset, in the same order Dispose uses, because Dispose only
        // runs after this restart.
        Assert.Empty(Engine.Errors);
        Engine.Reset();
        TextData.Data.Clear();
        // The same resets that the base constructor runs, so the second OpenMenu boots from
        // scratch apart from the saves file.
        Scenes.Register();
        OpenMenu();
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Get("Muted").activeSelf);
        Assert.Equal("1", Icon());
        Assert.Equal("Кампания", Label("CampaignLabel"));
    }

    [Fact]
    public void ComicShowsFiveTimedSlidesMarksItViewedThenSeasonSelect()
    {
        OpenMenu();
        Engine.Click(Get("CampaignButton"));
        var start = Time.time;
        // The viewed flag is saved as soon as the comic starts, and the menu music's pitch is 0
        // while it plays.
        Assert.Equal(1, PlayerPrefs.GetInt("CampaignComicsViewed"));
        Assert.Equal(0f, Music().pitch);
        Assert.True(Get("Comics").GetComponent<AudioSource>().isPlaying);
        Assert.True(Get("Slide0").activeSelf);
        // Each wait ends on a frame (a tenth of a second here), so a slide may come up to a frame late per wait.
        var at = new[] { 7f, 14.5f, 21.5f, 31.5f, 42.04f };
        for (int i = 0; i < 5; i++)
        {
            // The first four waits are for the next slide, and the fifth is for SeasonSelect after
            // the last slide.
            Assert.True(Engine.RunUntil(() => (i < 4 ? Get("Slide" + (i + 1)) : Get("SeasonSelect")).activeSelf, 12f, 0.1f));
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
        Engine.Click(Get("CampaignButton"));
        Engine.Run(8f, 0.5f);
        Assert.False(Get("SkipButton").activeSelf);
        // A tap after 8 s shows the skip button, which stays hidden until then.
        Engine.MouseDown(new Vector2(960, 540));
        Engine.Step(Frame);
        Engine.MouseUp();
        Assert.True(Get("SkipButton").activeSelf);
        Click("SkipButton", 0);
        Assert.True(Get("SeasonSelect").activeSelf);
        Assert.False(Get("Comics").activeSelf);
        Assert.Equal(1f, Music().pitch);
        Get("SeasonSelect").SetActive(false);
        // After a skip, the comic's timed steps no longer open SeasonSelect, even after 36 s.
        Engine.Run(36f, 0.5f);
        Assert.False(Get("SeasonSelect").activeSelf);
    }
}
