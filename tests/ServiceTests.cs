/*
 * Tests that drive the game through a simulated engine and check its outside services: the Google
 * Play buttons and achievement reports, a local portal server for login, progress merging and
 * friend leaderboards, the page callbacks for language and links, the three analytics services,
 * and the saves manager's backups. Shown, OpenSurvival and Rows turn UI state into short strings
 * and arrays so that each test can compare a whole screen in one assert. Each portal test starts a
 * PortalServer, seeds users and scores, installs a WebPage against it and only then opens the
 * menu. Waits for network replies go through Until with the limit Net.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GooglePlayGames;
using Portal;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
    static PlayGamesPlatform Gp => PlayGamesPlatform.Instance;
    static readonly string Key = ArenaPlug.GameKey;
    /// <summary>
    /// Time limit given to Until for every wait that depends on a portal reply.
    /// </summary>
    const float Net = 60f;

    static string Shown()
    {
        // One digit per button, in order login, logout, achievements, leaderboard; "0111" is the
        // signed-in layout and "1000" the signed-out one.
        return string.Concat(new[] { "GpLogin", "GpLogout", "GpAchievements", "GpLeaderboard" }.Select(b => Get(b).activeSelf ? 1 : 0));
    }

    /// <summary>
    /// Clicks the survival button twice with 0.4 of game time between the clicks, then returns the
    /// LeaderboardMain of the "Survival" object.
    /// </summary>
    static LeaderboardMain OpenSurvival()
    {
        Engine.Click(Get("SurvivalButton"));
        Run(0.4f);
        Engine.Click(Get("SurvivalButton"));
        return Get("Survival").GetComponent<LeaderboardMain>();
    }

    // Rows top to bottom as "place|score|medal|avatar|background".
    static string[] Rows(LeaderboardMain lm)
    {
        // Sorting by descending local y gives the on-screen order whatever the child order is; a
        // missing texture adds an empty field, so a row without a background ends in "|".
        var t = lm.ElementsContainer;
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<LeaderboardElement>())
            .OrderByDescending(e => e.transform.localPosition.y)
            .Select(e => string.Join("|", e.Place.text, e.Score.text, e.PlaceIcon.mainTexture?.name, e.Img.mainTexture?.name, e.GetComponent<UITexture>().mainTexture?.name)).ToArray();
    }

    [Fact]
    public void GooglePlayButtonsFollowSignInAndOpenTheScreens()
    {
        OpenMenu("");
        Get("Main").SetActive(true);
        // No button is shown until a frame has run after "Main" is activated.
        Assert.Equal("0000", Shown());
        Engine.Step(Frame);
        Assert.Equal("1000", Shown());
        Engine.Click(Get("GpLogin"));
        Assert.Equal("0111", Shown());
        // The counters are read first so that the asserts below check for an increase of exactly
        // one per click.
        int achievements = Gp.AchievementsUIShown, leaderboard = Gp.LeaderboardUIShown;
        Engine.Click(Get("GpAchievements"));
        Engine.Click(Get("GpLeaderboard"));
        Assert.Equal(achievements + 1, Gp.AchievementsUIShown);
        Assert.Equal(leaderboard + 1, Gp.LeaderboardUIShown);
        Engine.Click(Get("GpLogout"));
        Assert.False(PlayServicesController.IsLoggedIn);
        Assert.Equal("1000", Shown());
    }

    [Fact]
    public void GooglePlayLostSessionFallsBackToLoginAndProgressIsAShareOfTheGoal()
    {
        OpenMenu("");
        // Signing in before "Main" is activated makes the first frame show the signed-in layout.
        PlayServicesController.Login(true, null);
        Get("Main").SetActive(true);
        Engine.Step(Frame);
        Assert.Equal("0111", Shown());
        int shown = Gp.AchievementsUIShown + Gp.LeaderboardUIShown;
        foreach (var button in new[] { "GpAchievements", "GpLeaderboard" })
        {
            PlayServicesController.LogOut();
            Engine.Click(Get(button));
            Assert.Equal("1000", Shown());
            Engine.Click(Get("GpLogin"));
        }
        Assert.Equal(shown, Gp.AchievementsUIShown + Gp.LeaderboardUIShown);

        var ids = AchievementController.GooglePlayAchievementIds;
        // The reported value becomes a share of the achievement's goal, so 25 ends up as 50; -1
        // ends up as 100.
        PlayServicesController.ReportAchievements(ids[1], 25);
        PlayServicesController.ReportAchievements(ids[2], -1);
        Assert.Equal(50, Gp.AchievementProgress[ids[1]]);
        Assert.Equal(100, Gp.AchievementProgress[ids[2]]);
    }

    [Fact]
    public void PortalLoginMergesProgressSavesItBackShowsFriendsAndLogsOut()
    {
        using (var portal = new PortalServer())
        using (var page = new WebPage(portal, "ann", "uk-UA"))
        {
            portal.Start();
            // Each user is given a nickname, an id, a token and the ids of friends; ann and bob
            // list each other.
            portal.AddUser("ann", "fb1", "tok1", "fb2");
            portal.AddUser("bob", "fb2", "tok2", "fb1");
            portal.SetGameData("ann", Key, "{\"s1progress\": 7, \"ach\": \"0 1 2 3 4 0 0 7 8 0 \"}");
            // The third argument is the season; this test reads season 2 through GetScore below.
            portal.SetScore("ann", Key, 1, 300);
            portal.SetScore("bob", Key, 1, 900);
            portal.RouteGraphApiHere();
            page.Install();
            OpenMenu();
            // The "uk-UA" locale of the page selects language id 2.
            Assert.Equal(portal.BaseUrl, ArenaPlug.BaseUrl);
            Assert.Equal(2, GameController.OptLangId);
            // The local season 2 survival highscore, which the portal should receive once the
            // leaderboard is pulled open.
            SavesManager.SetInt("S2SurvivalHighscore", 50);
            var icon = Get("FacebookLogin").GetComponent<UITexture>();
            Assert.Equal("off", icon.mainTexture.name);

            Engine.Click(icon.gameObject);
            // AProgress[8] turning 8 shows that the portal data has been merged; the checks below
            // follow from that.
            Assert.True(Until(() => AchievementController.AProgress[8] == 8, Net));
            Assert.Equal(7, GameController.S1LevelsCompleted);
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 0, 0, 7, 8, 0 }, AchievementController.AProgress);
            // The login icon swaps its texture only one frame after the login.
            Engine.Step(Frame);
            Assert.Equal("on", icon.mainTexture.name);
            GameController.S1LevelsCompleted = 8;
            // Saving sends the new s1progress of 8 to the portal for ann.
            GameController.SaveGameData();
            Assert.True(Until(() => SimpleJSON.JSONNode.Parse(portal.GetGameData("ann", Key))["s1progress"].AsInt == 8, Net));

            var lm = OpenSurvival();
            Engine.Click(Get("PullTab"));
            Assert.True(Until(() => portal.GetScore("ann", Key, 2) == 50, Net));
            // Rows count as ready only once both avatar textures have loaded.
            Assert.True(Until(() => Rows(lm).Length == 2 && Rows(lm).All(r => r.Contains("avatar")), Net));
            // Rows are ordered by season 1 score. Only the signed-in player's row, ann at 300,
            // gets the "playerback" background.
            Assert.Equal(new[] { "1|900|1st|" + portal.AvatarUrl("fb2") + "|", "2|300|2nd|" + portal.AvatarUrl("fb1") + "|playerback" }, Rows(lm));
            Run(1.2f);
            // After 1.2 of game time the panel has slid to y = -600 and the scroll arrows are on.
            Assert.Equal(-600f, Get("LbPanel").transform.localPosition.y, 1);
            Assert.True(Get("ScrollArrows").activeSelf);

            // Escape closes the leaderboard, so the next icon click reaches the login button and
            // signs out.
            Engine.PressKey(KeyCode.Escape);
            Run(2 * Frame);
            Engine.Click(icon.gameObject);
            Assert.True(Until(() => !ArenaPlug.IsLoggedIn, Net));
            Assert.Null(portal.SignedInNickname);
            Engine.Step(Frame);
            Assert.Equal("off", icon.mainTexture.name);
        }
    }

    [Fact]
    public void PageCallbacksSetLanguageAndMoreGamesLinkAndGetPageViews()
    {
        // No server and no nickname: only the page callbacks are exercised.
        using (var page = new WebPage(null, null, "ru-RU") { BaseUrl = "http://portal/" })
        {
            page.Install();
            OpenMenu();
            // "ru-RU" gives id 1, and "de-DE" sent later gives id 0.
            Assert.Equal(1, GameController.OptLangId);
            page.Locale = "de-DE";
            page.SendLocale();
            Assert.Equal(0, GameController.OptLangId);
            Assert.Contains("runningking/main_menu", page.PageViews);
            string opened = null;
            Application.OpenURLHandler = u => opened = u;
            Engine.Click(Get("MoreGames"));
            // The link is the page's BaseUrl with "games" appended.
            Assert.Equal("http://portal/games", opened);
        }
    }

    [Fact]
    public void PortalLoginNeverLowersLocalProgress()
    {
        using (var portal = new PortalServer())
        using (var page = new WebPage(portal, null))
        {
            portal.Start();
            portal.AddUser("ann", "fb1", "tok1");
            portal.SetGameData("ann", Key, "{\"s1progress\": 2, \"ach\": \"0 3\"}");
            page.Install();
            // The local value 5 is above the portal's s1progress of 2 and must survive the merge.
            SavesManager.SetInt("Season1LevelsCompleted", 5);
            OpenMenu();
            ArenaPlug.ArenaLogin();
            Run(0.2f);
            Assert.False(ArenaPlug.IsLoggedIn);
            page.LoginNickname = "ann";
            ArenaPlug.ArenaLogin();
            // The achievements from the portal still merge in while the level count stays local.
            Assert.True(Until(() => AchievementController.AProgress[1] == 3, Net));
            Assert.True(ArenaPlug.IsLoggedIn);
            Assert.Equal(5, GameController.S1LevelsCompleted);
        }
    }

    [Fact]
    public void LeaderboardLogsInRefetchesPerSeasonAndScrollsWithinItsRows()
    {
        using (var portal = new PortalServer())
        using (var page = new WebPage(portal, "ann"))
        {
            portal.Start();
            // Season 1 scores: ann 1000, u2 to u6 get 200 to 600. Season 2: ann 10, u2 to u6 get
            // 20 to 60.
            var friends = new[] { "fb2", "fb3", "fb4", "fb5", "fb6" };
            portal.AddUser("ann", "fb1", "tok1", friends);
            portal.SetScore("ann", Key, 1, 1000);
            portal.SetScore("ann", Key, 2, 10);
            for (int i = 2; i <= 6; i++)
            {
                portal.AddUser("u" + i, "fb" + i, "tok" + i, "fb1");
                portal.SetScore("u" + i, Key, 1, i * 100);
                portal.SetScore("u" + i, Key, 2, i * 10);
            }
            portal.RouteGraphApiHere();
            page.Install();
            PlayerPrefs.SetInt("Season2LevelsCompleted", 20);
            OpenMenu();
            var lm = OpenSurvival();
            Engine.Step(Frame);
            // The board stays hidden until the player signs in from the leaderboard.
            Assert.False(Get("Board").activeSelf);
            Engine.Click(Get("LbLogin"));
            // Six rows sorted by score put u2, with 200, last.
            Assert.True(Until(() => Rows(lm).Length == 6 && Rows(lm)[5].StartsWith("6|200|"), Net));
            Assert.True(Get("Board").activeSelf);
            Assert.StartsWith("1|1000|1st|", Rows(lm)[0]);

            // The drag starts by pressing RowsTouch; moves of ±1000 pixels are clamped, so the
            // container stops at y = 285 going up and at y = 175 going down.
            Engine.MouseDown(Vector2.zero);
            Get("RowsTouch").SendMessage("OnPress", true);
            Engine.Step(Frame);
            Engine.MouseMove(new Vector2(0, 1000));
            Engine.Step(Frame);
            Assert.Equal(285f, lm.ElementsContainer.localPosition.y, 1);
            Engine.MouseMove(new Vector2(0, -1000));
            Engine.Step(Frame);
            Assert.Equal(175f, lm.ElementsContainer.localPosition.y, 1);
            Engine.MouseUp();
            Engine.Step(Frame);
            // A vertical drag of the rows leaves the season unchanged.
            Assert.Equal(1, lm.Sss.SelectedSeason);

            // A drag of 50 moves to season 2, where u6 leads with 60 and ann's 10 is last, on the
            // "playerback" background.
            Drag(50);
            Assert.Equal(2, lm.Sss.SelectedSeason);
            Assert.True(Until(() => Rows(lm).Length == 6 && Rows(lm)[0].StartsWith("1|60|"), Net));
            Assert.Equal("playerback", Rows(lm)[5].Split('|')[4]);
        }
    }

    [Fact]
    public void LeaderboardShowsTheLastSeasonAskedNoRowForAnEmptyOneAndOutlastsAFailedFetch()
    {
        using (var portal = new PortalServer())
        using (var page = new WebPage(portal, "ann"))
        {
            portal.Start();
            portal.AddUser("ann", "fb1", "tok1", "fb2");
            portal.AddUser("bob", "fb2", "tok2", "fb1");
            portal.SetScore("bob", Key, 1, 900);
            portal.RouteGraphApiHere();
            page.Install();
            PlayerPrefs.SetInt("Season2LevelsCompleted", 20);
            OpenMenu();
            var lm = OpenSurvival();
            Engine.Click(Get("LbLogin"));
            Assert.True(Until(() => Get("Row").activeSelf && Rows(lm)[0].StartsWith("1|900|"), Net));

            // Season 2 asked for, then season 1 again while the first answers are still on their way.
            portal.SetScore("ann", Key, 1, 950);
            portal.ReplyDelay = 300;
            Drag(50);
            Run(1.6f);
            Drag(-50);
            Assert.True(Until(() => Rows(lm).Length == 2 && Rows(lm)[0].StartsWith("1|950|"), Net));
            portal.ReplyDelay = 0;

            Drag(50);
            // In season 2 nobody has a score, so "Row" goes inactive and a single row element
            // remains.
            Assert.True(Until(() => !Get("Row").activeSelf, Net));
            Assert.Single(Rows(lm));

            // With the server stopped, the switch back to season 1 still takes effect. Real time
            // is slept so the failed request can finish, and "Row" stays hidden.
            portal.Stop();
            Run(1.6f);
            Drag(-50);
            Assert.Equal(1, lm.Sss.SelectedSeason);
            Thread.Sleep(500);
            Run(0.2f);
            Assert.False(Get("Row").activeSelf);
        }
    }

    [Fact]
    public void LevelStartFailAndPopupActionsReachEveryService()
    {
        PlayLevel("1-1");
        Engine.Step(Frame);
        Get("Player").GetComponent<PlayerController>().KillPlayer("Fire");
        Assert.True(Until(() => Get("LosePopup").activeSelf, 3f));
        Engine.Click(Get("LoseRestartButton"));
        Engine.Step(Frame);
        Assert.True(Until(() => Get("Player").activeSelf, 5f));
        Engine.GuiClick(new Vector2(250, 25));
        Assert.True(Until(() => Get("FinishPopup").activeSelf, 3f));
        Engine.Click(Get("FinishMenuButton"));
        Assert.True(Until(() => Application.loadedLevelName == "Menu" && Get("Season1").activeSelf, 1f));
        var expected = new[] { "level_start 1 0 10", "level_failded 1 1 9", "level_failed_postAction 1 0 9 restart",
            "level_start 1 1 9", "level_succeed 1 2 9", "level_succeed_postAction 1 2 9 go_to_menu" };
        // All three services must record the same level events in the same order.
        foreach (var events in new[] { DevToDev.Analytics.Events, UnityEngine.Analytics.Analytics.Events, AppMetrica.Events })
            Assert.Equal(expected, events.Where(e => e.Key.StartsWith("level_")).Select(e => e.Key + " " + string.Join(" ", e.Value.Values)));
    }

    [Fact]
    public void AnalyticsLevelNumbersAndParamTypesPerService()
    {
        Boot();
        // These totals, 4 + 2, give the level=6 reported by the events that are not tied to a
        // level.
        GameController.S1LevelsCompleted = 4; GameController.S2LevelsCompleted = 2;
        AnalyticsManager.TrackLevelCompleted("2-3");
        AnalyticsManager.TrackLevelFailed("bonus");
        AnalyticsManager.TrackRewardVideo(true);
        AnalyticsManager.TrackIap("lives_pack", 0.99m, "USD");
        AnalyticsManager.TrackRewardVideo(false);
        AnalyticsManager.TrackOpenDonateWindow("fail_popup");
        Func<List<KeyValuePair<string, Dictionary<string, object>>>, IEnumerable<string>> show = l => l.Select(e => e.Key + " " + string.Join(" ", e.Value.Select(p => p.Key + "=" + p.Value)));
        // "2-3" is reported as level 103 and "bonus" as -1; depositor turns True after the
        // purchase.
        var custom = new[] { "level_succeed level=103 attempts=0 lives=10", "level_failded level=-1 attempts=0 lives=10",
            "video_reward finished=True level=6 depositor=False", "video_reward finished=False level=6 depositor=True", "open_donate from=fail_popup level=6" };
        Assert.Equal(custom, show(AppMetrica.Events));
        // Unity Analytics alone also gets a Transaction event for the purchase.
        Assert.Equal(new[] { custom[0], custom[1], custom[2], "Transaction productId=lives_pack amount=0.99 currency=USD", custom[3], custom[4] }, show(UnityEngine.Analytics.Analytics.Events));
        // DevToDev gets no Transaction; it gets an added LevelUp and receives the booleans as 1
        // and 0.
        Assert.Equal(new[] { custom[0], "LevelUp level=103", custom[1], "video_reward finished=1 level=6 depositor=0", "video_reward finished=0 level=6 depositor=1", custom[4] }, show(DevToDev.Analytics.Events));
    }

    [Fact]
    public void SavedValuesSurviveARestartWithThePreviousUnderOld()
    {
        Boot();
        SavesManager.SetString("S1Gifts", "01000");
        SavesManager.SetInt("Season1LevelsCompleted", 3);
        SavesManager.SetInt("Season1LevelsCompleted", 4);
        SavesManager.SetFloat("Volume", 0.5f);
        SavesManager.SetFloat("Volume", 0.25f);
        SavesManager.SaveAll();
        Assert.Empty(Engine.Errors);
        // After the restart each key holds its last value and "old_" plus the key holds the value
        // written before it. S1Gifts had only its loaded "00000" before.
        Engine.Reset();
        Assert.Equal("00000", PlayerPrefs.GetString("old_S1Gifts"));
        Assert.Equal(3, PlayerPrefs.GetInt("old_Season1LevelsCompleted"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("old_Volume"));
        // Clearing the text data and registering the scenes again lets Boot run as if the game had
        // just started.
        TextData.Data.Clear();
        Scenes.Register();
        Boot();
        Assert.Equal(4, GameController.S1LevelsCompleted);
        Assert.Equal("01000", GameController.S1Gifts);
    }

    [Fact]
    public void SaveAllWithoutForceWritesOnlyAfterAChange()
    {
        // PlayerPrefs written directly are not flushed by SaveAll(false) until a SavesManager
        // setter has recorded a change.
        SavesManager.LoadAll();
        PlayerPrefs.SetInt("a", 1);
        SavesManager.SaveAll(false);
        Engine.Reset();
        Assert.False(PlayerPrefs.HasKey("a"));
        SavesManager.SetInt("b", 2);
        SavesManager.SaveAll(false);
        PlayerPrefs.SetInt("c", 3);
        SavesManager.SaveAll(false);
        Engine.Reset();
        Assert.Equal(2, PlayerPrefs.GetInt("b"));
        // The previous value of the unset "b" is stored as 0, not left missing.
        Assert.Equal(0, PlayerPrefs.GetInt("old_b", -1));
        Assert.False(PlayerPrefs.HasKey("c"));
    }
}
