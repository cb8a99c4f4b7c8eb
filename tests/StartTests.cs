/*
 * Tests for the start-up path and for menu state restoration. The first loads the splash scene and
 * follows it through the load screen into the menu: the scene switches near 2.5 and 7.5 seconds,
 * start-up records build, text, analytics and social settings, and the load bar fills. The second
 * opens the view named by GameController.LoadMenuState, checks the screen band id for two
 * resolutions, and checks that an unknown state name opens no view.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashWaitsThenLoadScreenFillsAndOpensTheMenuView()
    {
        Engine.LoadScene("Splash");
        Assert.True(Until(() => Application.loadedLevelName == "MenuLoadScreen", 3f));
        Assert.InRange(Time.time, 2.45f, 2.6f);
        Assert.Equal("1.0.0", PlayerPrefs.GetString("buildNumber"));
        Assert.Equal("Campaign", TextData.Data["%CAMPAIGN%_0"]);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, UnityEngine.Analytics.Analytics.UserId);
        Assert.Same(GooglePlayGames.PlayGamesPlatform.Instance, Social.Active);

        Run(3f);
        var bar = Get("GoldBar").GetComponent<UIPanel>();
        // Three seconds into the load screen the bar's clip width is 1055 and the king sits at x =
        // 525.
        Assert.Equal(1055f, bar.clipRange.z, 1);
        Assert.Equal(525f, Get("LoadKing").transform.localPosition.x, 1);
        Assert.Equal(1f, Get("Stamp").GetComponent<Animator>().GetFloat("Value"));

        Assert.True(Until(() => Application.loadedLevelName == "Menu", 3f));
        Assert.InRange(Time.time, 7.45f, 7.6f);
        Engine.Step(Frame);
        Assert.True(Get("Main").activeSelf);
        Assert.True(Get("LivesManager"));
        Assert.Equal(10, LivesManager.Instance.Lives);
    }

    [Fact]
    public void MenuOpensTheViewItsStateNamesAndTheScreenBandIsKept()
    {
        Engine.SetScreen(1024, 768);
        OpenMenu("SeasonSelect");
        Assert.True(Get("SeasonSelect").activeSelf);
        Assert.False(Get("Main").activeSelf);
        // A 1024x768 screen gives band 43, while 2560x1080 below gives -1.
        Assert.Equal(43, GameController.ScreenProportionsId);

        Engine.SetScreen(2560, 1080);
        GameController.LoadSettings();
        Assert.Equal(-1, GameController.ScreenProportionsId);
        // Reloading settings puts the state back to "Main".
        Assert.Equal("Main", GameController.LoadMenuState);
        GameController.LoadMenuState = "Nowhere";
        Engine.LoadScene("Menu");
        Engine.Step(Frame);
        Assert.False(Get("Main").activeSelf || Get("SeasonSelect").activeSelf || Get("Season1").activeSelf);
    }
}
