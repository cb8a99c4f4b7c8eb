/*
 * Drives level and survival runs through helpers such as Get, Run, Until and Engine, and checks
 * the end-of-level popups, the pause menu, lives timing, achievements and survival scores. Each
 * test starts a level or menu and advances engine time. It then clicks or presses keys and asserts
 * on scene objects, PlayerPrefs and static controller state. Reboot and Restart start a fresh
 * engine that reads the saved prefs back, so anything they must see has to be written first.
 * PopupsRoot.Queue lists the pending popups as tags, which the tests compare before the popups
 * play.
 */
using System.Linq;
using GooglePlayGames;
using Portal;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;
using static Scenes;

public class PlayTests : GameTest
{
    /// <summary>
    /// The pause label is checked only for membership in this set, so the test passes whichever
    /// entry the menu shows.
    /// </summary>
    static readonly string[] PauseTexts = { "Pause", "Coffee break", "Chill out", "Calm down", "Why so serious?" };
    static PlayGamesPlatform Gp => PlayGamesPlatform.Instance;
    /// <summary>
    /// These readers return the local position, label text or texture name of the object Get finds
    /// by that name.
    /// </summary>
    static Vector3 At(string name) { return Get(name).transform.localPosition; }
    static string Text(string name) { return Get(name).GetComponent<UILabel>().text; }
    static string Pic(string name) { return Get(name).GetComponent<UITexture>().mainTexture.name; }
    [Fact]
    public void FinishedLevelShowsKeyThenWinPopupAndNextLoadsTheNextLevel()
    {
        PlayLevel("1-1");
        var root = Get("FinishPopups").GetComponent<PopupsRoot>();
        // Until polls for up to 10 seconds of engine time. By the time the key popup shows, the
        // queue still lists the key tag followed by one more.
        Assert.True(Until(() => Get("KeyPopup").activeSelf, 10f));
        Assert.Equal(new[] { "[K]", "[C]" }, root.Queue);
        Assert.True(Get("BlackScreen").activeSelf);
        Assert.False(Get("Ui").activeSelf);
        Assert.False(Get("FinishPopup").activeSelf);
        // Finishing 1-1 makes S1Gifts "10000", so only the first of its five gift characters is
        // set, and the season count becomes 1.
        Assert.Equal("10000", PlayerPrefs.GetString("S1Gifts"));
        Assert.Equal(1, PlayerPrefs.GetInt("Season1LevelsCompleted"));
        // Two seconds lets the popup finish moving in, to (0, 30) at unit title scale.
        Run(2f);
        Assert.Equal(new Vector3(0, 30), At("KeyPopup"));
        Assert.Equal(Vector3.one, Get("KeyPopupTitle").transform.localScale);

        // Ok is clicked twice in a row. The asserts then expect the key popup gone to x -1000 and
        // the finish popup in its place, so the second click does not skip past the finish popup.
        Engine.Click(Get("KeyPopupOk"));
        Engine.Click(Get("KeyPopupOk"));
        Run(2f);
        Assert.Equal(new Vector3(-1000, 30), At("KeyPopup"));
        Assert.Equal(new Vector3(0, 30), At("FinishPopup"));
        Assert.Equal(Vector3.one, Get("FinishCoin").transform.localScale);
        Assert.Equal(1f, Get("FinishCoin").GetComponent<UITexture>().alpha);
        Assert.Equal(new Vector3(-155, 100), At("SharePanel"));
        Assert.False(Get("AchievementShare").activeSelf);

        Engine.Click(Get("NextLevelButton"));
        Assert.Equal("1-2", GameController.LoadLevelName);
        // One frame after Next, FinishPopups is a different object, which shows that the level
        // scene was reloaded for 1-2.
        Engine.Step(Frame);
        Assert.NotSame(root.gameObject, Get("FinishPopups"));
        Assert.True(Until(() => Get("Player").activeSelf, 5f));
        Assert.Equal(39f, GameObject.Find("FinishDoor").transform.position.x);
    }

    [Fact]
    public void EveryOfferedLevelHasItsTextEachGiftOnceAndNextAfterTheLastOpensSeasonSelect()
    {
        for (int season = 1; season <= 2; season++)
        {
            // The loop reads every level text of the season and pulls out each "S<n>Gifts|<i>"
            // marker as "<n><i>". Sorted, these must equal exactly <season>0 to <season>4. For
            // season 1 that is "10".."14", so a missing, repeated or other-season marker fails.
            var gifts = Enumerable.Range(1, GameController.SeasonLevels[season - 1])
                .SelectMany(l => System.Text.RegularExpressions.Regex.Matches(Resources.Load<TextAsset>("Levels/" + season + "-" + l).text, "S(\\d)Gifts\\|(\\d)"))
                .Select(m => m.Groups[1].Value + m.Groups[2].Value).OrderBy(g => g);
            Assert.Equal(Enumerable.Range(0, 5).Select(i => season + "" + i), gifts);
        }

        // With 19 season-2 levels done, 2-20 is the level the menu lets the player start.
        PlayerPrefs.SetInt("Season2LevelsCompleted", 19);
        OpenMenu("Season2");
        RegisterLevelPrefabs();
        Engine.Click(Get("2-20"));
        // Up to 20 seconds for the level scene to load and the first achievement popup to open
        // together.
        Assert.True(Until(() => Application.loadedLevelName == "Level" && Get("AchievementPopup1").activeSelf, 20f));
        Assert.Equal(-1, AchievementController.AProgress[9]);   // the season's last level: unlocked
        Engine.Click(Get("AchievementPopup1Ok"));
        Assert.True(Until(() => Get("FinishPopup").activeSelf, 3f));
        Engine.Click(Get("NextLevelButton"));
        // Next after the season's final level goes back to the menu with the season selector
        // showing, not to another level.
        Assert.True(Until(() => Application.loadedLevelName == "Menu" && Get("SeasonSelect").activeSelf, 1f));
    }

    [Fact]
    public void PauseFreezesTheLevelWithAMessageAndResumePlaysOn()
    {
        PlayLevel("1-1");
        // Half a second of play gives the player time to move before the pause.
        Run(0.5f);
        var player = Get("Player").transform;
        Engine.Click(Get("PauseButton"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(LevelController.Paused);
        Assert.False(Get("Ui").activeSelf);
        Assert.Contains(Text("PauseText"), PauseTexts);
        Assert.Equal("1-1", Text("PauseLevel"));
        var x = player.position.x;
        // With time scale 0, 1.5 seconds of running must leave the player's x and the music pitch
        // unchanged.
        Run(1.5f);
        Assert.Equal(x, player.position.x);
        Assert.Equal(0f, Get("LevelMusic").GetComponent<AudioSource>().pitch);
        Assert.Equal(0.3f, Get("PauseBack").GetComponent<UITexture>().alpha, 3);
        Assert.Equal(new Vector3(0, 400), At("PauseCloud"));
        Assert.Equal(Vector3.one, Get("Resume").transform.localScale);

        Engine.Click(Get("Resume"));
        // Resume restores the in-game time scale at once. Paused and the pause menu only clear
        // after the 0.5 s run below.
        Assert.Equal(Beldedor.InGameTimeScale, Time.timeScale);
        Assert.True(Get("Ui").activeSelf);
        Assert.False(Get("PauseText").activeSelf);
        Run(0.5f);
        Assert.False(LevelController.Paused);
        Assert.False(Get("PauseMenu").activeSelf);
        // In those 0.5 s the player must advance more than 0.5 units past where it was frozen.
        Assert.True(player.position.x > x + 0.5f);
        Assert.Equal(1f, Get("LevelMusic").GetComponent<AudioSource>().pitch);
    }

    [Fact]
    public void EscapeTogglesPauseAndPauseButtonsSwitchSoundAndTipsAndChargeALife()
    {
        PlayLevel("1-1");
        Engine.Step(Frame);
        // Twelve Escape rounds. Each opening is checked after 0.1 s, and each closing needs 0.5 s
        // before the menu is gone and Paused is false.
        for (int i = 0; i < 12; i++)
        {
            Engine.PressKey(KeyCode.Escape);
            Run(0.1f);
            Assert.Equal(0f, Time.timeScale);
            Assert.Contains(Text("PauseText"), PauseTexts);
            Engine.PressKey(KeyCode.Escape);
            Run(0.5f);
            Assert.False(Get("PauseMenu").activeSelf);
            Assert.False(LevelController.Paused);
        }
        Engine.Click(Get("PauseButton"));
        Engine.Click(Get("PauseSound"));
        // Sound off sets the listener volume to 0 and stores OptSound as 0.
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("OptSound"));
        Assert.Equal("SoundOff", Pic("PauseSound"));
        // The app pause comes before the reboot. After the restart the button still shows SoundOff
        // and the volume is 0, read back from prefs.
        Engine.PauseApp(true);
        Reboot();
        PlayLevel("1-1");
        Engine.Click(Get("PauseButton"));
        Assert.Equal("SoundOff", Pic("PauseSound"));
        Assert.Equal(0f, AudioListener.volume);
        Engine.Click(Get("PauseSound"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("OptSound"));
        Assert.Equal("SoundOn", Pic("PauseSound"));
        Engine.Click(Get("TipsOn"));
        Assert.True(Get("Tips").activeSelf);
        Engine.Click(Get("TipsOff"));
        Assert.False(Get("Tips").activeSelf);

        var ui = Get("Ui");
        // Restarting from pause charges one life, 10 to 9, and keeps the in-game time scale.
        // Leaving to the menu charges another, to 8, and sets the time scale back to 1.
        Engine.Click(Get("PauseRestart"));
        Assert.Equal(9, LivesManager.Instance.Lives);
        Assert.Equal(Beldedor.InGameTimeScale, Time.timeScale);
        Engine.Step(Frame);
        Assert.NotSame(ui, Get("Ui"));
        Assert.True(Until(() => Get("Player").activeSelf, 5f));
        Engine.Step(Frame);
        Engine.Click(Get("PauseButton"));
        Engine.Click(Get("PauseToMenu"));
        Assert.Equal(8, LivesManager.Instance.Lives);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Main", GameController.LoadMenuState);
        Engine.Step(Frame);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    /// <summary>
    /// Writes a save as if the app closed with lives and timer seconds left, away seconds ago, then
    /// starts fresh so the lives manager credits the elapsed time on load.
    /// </summary>
    static void Restart(int lives, int timer, int away)
    {
        PlayerPrefs.SetInt("lastLives", lives);
        PlayerPrefs.SetInt("lastTimerTime", timer);
        PlayerPrefs.SetInt("lastSaveTime", DateTimeUtils.GetCurrentTime() - away);
        PlayerPrefs.Save();
        Reboot();
        Boot();
    }

    // The app closed and started again: a fresh engine reading the saves back.
    static void Reboot()
    {
        Engine.Reset();
        Register();
        TextData.Data.Clear();
    }

    [Fact]
    public void TimeAwayIsCreditedOnLoadAndOnResume()
    {
        // The timer may be up to 2 s under or 1 s over the expected value, which allows for time
        // passing during boot.
        void Expect(int lives, float timer)
        {
            Assert.Equal(lives, LivesManager.Instance.Lives);
            Assert.InRange(LivesManager.TimeToNextLife, timer - 2, timer + 1);
        }
        // The traces show a life every 1800 s. Here 100 s away takes 600 to 500. With 1000 s away,
        // 600 s gives life 8 and 400 s more leaves 1400. With 4000 s away, 600 + 1800 s give lives
        // 8 and 9 and the last 1600 s leaves 200.
        Restart(7, 600, 100);
        Expect(7, 500);
        Restart(7, 600, 1000);
        Expect(8, 1400);
        Restart(7, 600, 4000);
        Expect(9, 200);
        // At 10 lives no time away adds more.
        Restart(10, 0, 9000);
        Assert.Equal(10, LivesManager.Instance.Lives);
        // 10000 s away fills 7 lives up to 10 with the timer at 0. Losing one life then starts a
        // full 1800 s timer.
        Restart(7, 600, 10000);
        Expect(10, 0);
        LivesManager.Instance.Lives -= 1;
        Expect(9, 1800);

        // Pausing the app saves 9 lives. Moving the save time back 1000 s before resuming takes
        // the 1800 timer to 800.
        Engine.PauseApp(true);
        Assert.Equal(9, PlayerPrefs.GetInt("lastLives"));
        PlayerPrefs.SetInt("lastSaveTime", DateTimeUtils.GetCurrentTime() - 1000);
        Engine.PauseApp(false);
        Expect(9, 800);
        Engine.PauseApp(true);
        // 7200 s away on resume is more than enough to fill the single missing life.
        PlayerPrefs.SetInt("lastSaveTime", DateTimeUtils.GetCurrentTime() - 7200);
        Engine.PauseApp(false);
        Assert.Equal(10, LivesManager.Instance.Lives);
        LivesManager.Instance.Lives -= 1;
        Expect(9, 1800);
        // Running 1801 s of engine time adds the life while the app is open, which leaves 10 and a
        // stopped timer.
        Engine.Run(1801f, 10f);
        Expect(10, 0);
    }

    [Fact]
    public void LosingDropsTheKeyPopupAndAtNoLivesRestartOffersLivesFirst()
    {
        PlayLevel("1-1");
        LivesManager.Instance.Lives = 1;
        var root = Get("FinishPopups").GetComponent<PopupsRoot>();
        // Waits until one popup is pending, the key popup, before the player dies.
        Assert.True(Until(() => root.Queue.Count == 1, 5f));
        var player = Get("Player").transform;
        // Dropping the player to y = -5 loses the level. The pending key popup is removed, only
        // the lose tag remains, and the last life is spent.
        player.position = new Vector3(player.position.x, -5);
        Assert.True(Until(() => Get("LosePopup").activeSelf, 3f));
        Assert.Equal(new[] { "[L]" }, root.Queue);
        Assert.Equal(0, LivesManager.Instance.Lives);

        // With no lives, Restart opens the get-lives offer instead of reloading, since
        // FinishPopups is still the same object.
        Engine.Click(Get("LoseRestartButton"));
        Run(0.2f);
        Assert.Same(root.gameObject, Get("FinishPopups"));
        Assert.True(Get("GetLivesVisible").activeSelf);
        Assert.False(Get("LosePopup").activeSelf);
        // The next purchase is marked as paid, so buying gives 5 lives and returns to the lose
        // popup.
        StoreStandIn.PayNextPurchase(0.99m, "USD");
        Engine.Click(Get("BuyLivesButton"));
        Engine.Step(Frame);
        Assert.Equal(5, LivesManager.Instance.Lives);
        Assert.False(Get("GetLivesVisible").activeSelf);
        Assert.True(Get("LosePopup").activeSelf);

        // Going to the menu from the lose popup charges no life and sets the menu to open on
        // Season1.
        Engine.Click(Get("LoseMenuButton"));
        Assert.Equal(5, LivesManager.Instance.Lives);
        Assert.Equal("Season1", GameController.LoadMenuState);
        Engine.Step(Frame);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void RunningUnlocksAnAchievementAtItsGoalWithAPopupReportedToGooglePlay()
    {
        var ids = AchievementController.GooglePlayAchievementIds;
        var gp = PlayGamesPlatform.Instance.AchievementProgress;
        // Play Games progress is set before the level starts. After login the local progress for
        // achievement 1 reads 25, and the local 990 for achievement 2 shows there as 99.
        PlayServicesController.Init();
        PlayServicesController.Login(false, null);
        gp[ids[1]] = 50;
        PlayerPrefs.SetInt("AProgress_2", 990);
        PlayLevel("1-1");
        Assert.Equal(25, AchievementController.AProgress[1]);
        Assert.Equal(99, gp[ids[2]], 3);
        var root = Get("FinishPopups").GetComponent<PopupsRoot>();
        Assert.True(Until(() => root.Queue.Count == 3, 10f));
        // Reaching the goal during the run sets the saved progress to -1, reports 100 to Play
        // Games and queues the achievement popup between the key popup and the last one.
        Assert.Equal(new[] { "[K]", "[A1]2", "[C]" }, root.Queue);
        Assert.Equal(-1, PlayerPrefs.GetInt("AProgress_2"));
        Assert.Equal(100, gp[ids[2]]);

        Assert.True(Until(() => Get("KeyPopup").activeSelf, 5f));
        Run(1.5f);
        Engine.Click(Get("KeyPopupOk"));
        Run(1.5f);
        Assert.Equal(new Vector3(0, 30), At("AchievementPopup1"));
        Assert.Equal("Marathon Runner", Text("AchievementPopup1Name"));
        Assert.Equal(TextData.Data["%A2_POPUP%_0"], Text("AchievementPopup1Description"));
        Assert.Equal("2", Pic("AchievementPopup1Image"));
    }

    [Fact]
    public void AchievementsUnlockOnceAtTheirGoalAndTakeTurnsOnTheTwoPopups()
    {
        PlayLevel("1-1");
        var root = Get("FinishPopups").GetComponent<PopupsRoot>();
        // 49 points keep achievement 4 in progress. The single points on 4, 5 and 6 then unlock
        // all three, in order. The extra point on 4 afterwards leaves it at -1 and queues nothing
        // new.
        AchievementController.AddProgress(4, 49);
        Engine.Step(Frame);
        Assert.Equal(49, AchievementController.AProgress[4]);
        foreach (var id in new[] { 4, 5, 6 }) AchievementController.AddProgress(id, 1);
        Engine.Step(Frame);
        AchievementController.AddProgress(4, 1);
        Assert.Equal(-1, AchievementController.AProgress[4]);
        Assert.Equal(-1, PlayerPrefs.GetInt("AProgress_4"));
        // Consecutive achievement popups alternate between AchievementPopup1 and
        // AchievementPopup2.
        Assert.Equal(new[] { "[A1]4", "[A2]5", "[A1]6" }, root.Queue);

        Assert.True(Until(() => Get("AchievementPopup1").activeSelf, 10f));
        // Each popup needs 1.5 s to arrive at (0, 30) before its Ok is clicked. The key popup
        // follows the achievements, and then the finish popup comes last.
        foreach (var (popup, id) in new[] { ("AchievementPopup1", 4), ("AchievementPopup2", 5), ("AchievementPopup1", 6), ("KeyPopup", 0) })
        {
            Run(1.5f);
            Assert.Equal(new Vector3(0, 30), At(popup));
            if (popup != "KeyPopup") Assert.Equal(TextData.Data["%A" + id + "_NAME%_0"], Text(popup + "Name"));
            Engine.Click(Get(popup + "Ok"));
        }
        Run(1.5f);
        Assert.Equal(new Vector3(0, 30), At("FinishPopup"));
        // Posing as season 1's last level makes Next open the season selector in the menu.
        GameController.LoadLevelName = "1-" + GameController.SeasonLevels[0];
        Engine.Click(Get("NextLevelButton"));
        Engine.Step(Frame);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal("SeasonSelect", GameController.LoadMenuState);
    }

    // The menu's survival view with season 1 done, so its run button opens.
    static void OpenSurvival()
    {
        PlayerPrefs.SetInt("Season1LevelsCompleted", GameController.SeasonLevels[0]);
        OpenMenu("Survival");
        RegisterLevelPrefabs();
    }

    /// <summary>
    /// Waits for the player, runs for the given seconds, then moves Crowd onto the player so the
    /// king is dead on the next frame. The player's x, cut to an int, is the run's score.
    /// </summary>
    static int RunAndDie(float seconds)
    {
        Engine.Step(Frame);
        Assert.True(Until(() => Get("Player").activeSelf, 5f));
        Run(seconds);
        Get("Crowd").transform.position = Get("Player").transform.position;
        Engine.Step(Frame);
        Assert.False(LevelController.KingAlive);
        return (int)Get("Player").transform.position.x;
    }

    [Fact]
    public void SurvivalRunScoresItsDistanceAndSavesAndPostsANewBest()
    {
        OpenSurvival();
        PlayServicesController.Login(true, null);
        Engine.Click(Get("S1Button"));
        // A survival run loads SurvivalMode directly, without a LevelLoader. Its score becomes
        // both the saved season-1 best and the leaderboard best, and dying there costs no life.
        int score = RunAndDie(3f);
        Assert.Equal("SurvivalMode", Application.loadedLevelName);
        Assert.Null(GameObject.Find("LevelLoader"));
        Assert.True(score > 3);
        Assert.Equal(score, SavesManager.GetInt("S1SurvivalHighscore"));
        Assert.Equal(score, Gp.BestScores[GPGSIds.leaderboard_distance_in_survival_mode]);
        Assert.True(Until(() => Get("LosePopup").activeSelf, 2f));
        Assert.Equal(10, LivesManager.Instance.Lives);
    }

    [Fact]
    public void SurvivalKeepsTheBestPerSeasonAndSendsEveryRun()
    {
        // The installed WebPage records the events sent during the runs.
        var page = new WebPage(null);
        page.Install();
        OpenSurvival();
        SavesManager.SetInt("S2SurvivalHighscore", 100000);
        Engine.Click(Get("S1Button"));
        int best = RunAndDie(3f);
        Assert.True(Until(() => Get("LosePopup").activeSelf, 2f));
        Engine.Click(Get("LoseRestartButton"));
        // A 1.5 s rerun must score between 1 and best - 1, so the saved season-1 best stays and
        // the season-2 best is untouched.
        int lower = RunAndDie(1.5f);
        Assert.InRange(lower, 1, best - 1);
        Assert.Equal(best, SavesManager.GetInt("S1SurvivalHighscore"));
        Assert.Equal(100000, SavesManager.GetInt("S2SurvivalHighscore"));
        // Every run is sent, not just a new best: one survival event per run with its distance,
        // and no level page views.
        Assert.Equal(new[] { best + " 1", lower + " 1" }, page.Events.Where(e => e.Category == "runningking/survival").Select(e => e.Param + " " + e.Value));
        Assert.DoesNotContain(page.PageViews, v => v.StartsWith("runningking/level_"));
        var runs = AppMetrica.Events.Where(e => e.Key == "survival").Select(e => string.Join(" ", e.Value.Values));
        Assert.Equal(new[] { best + " 100 0 10", lower + " 100 1 10" }, runs);
    }
}
