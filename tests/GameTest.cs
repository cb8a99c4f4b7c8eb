using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, fresh saves in a file of its own, and the example's
/// scene builders; it fails when a script threw, unless it expects errors.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const float Frame = 1f / 30f;
    protected bool ExpectErrors;
    readonly string _prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", _prefs);
        Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", null);
        Debug.ToConsole = false;
        Engine.Reset();
        TextData.Data.Clear();
        Scenes.Built.Clear();
        Scenes.Register();
        PlayServicesController.LogOut();
        ArenaPlug.IsLoggedIn = false;
        ArenaPlug.BaseUrl = null;
        GameCamera.IsMoving = false;
        DevToDev.Analytics.Events.Clear();
        UnityEngine.Analytics.Analytics.Events.Clear();
        AppMetrica.Events.Clear();
        GooglePlayGames.PlayGamesPlatform.Instance.AchievementProgress.Clear();
        GooglePlayGames.PlayGamesPlatform.Instance.BestScores.Clear();
    }

    public void Dispose()
    {
        var errors = Engine.Errors.ToArray();
        Engine.Reset();
        File.Delete(_prefs);
        if (!ExpectErrors) Assert.Empty(errors);
    }

    protected static GameObject Get(string name) { return Scenes.Built[name]; }
    protected static void Run(float seconds) { Engine.Run(seconds, Frame); }
    protected static bool Until(Func<bool> condition, float maxSeconds = 30f) { return Engine.RunUntil(condition, maxSeconds, Frame); }

    /// <summary>A vertical drag from the screen's middle, let go a frame later.</summary>
    protected static void Drag(float dy)
    {
        Engine.MouseDown(new Vector2(500, 500));
        Engine.Step(Frame);
        Engine.MouseMove(new Vector2(500, 500 + dy));
        Engine.Step(Frame);
        Engine.MouseUp();
        Engine.Step(Frame);
    }

    /// <summary>The game set up as its first scene does it: saves, settings, data, texts, kept objects.</summary>
    protected static void Boot()
    {
        Engine.LoadScene("Splash");
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    /// <summary>Boots, then opens the menu scene in the view LoadMenuState names.</summary>
    protected static void OpenMenu(string state = "Main")
    {
        Boot();
        GameController.LoadMenuState = state;
        Engine.LoadScene("Menu");
        Engine.Step(Frame);
    }

    /// <summary>Boots, then loads a level as its level button does, and waits out the load screen.</summary>
    protected static void PlayLevel(string level)
    {
        Boot();
        Scenes.RegisterLevelPrefabs();
        GameController.LoadLevelName = level;
        GameController.LoadSceneName = "Level";
        Engine.LoadScene("Level");
        Assert.True(Until(() => Get("Player").activeSelf, 5f));
        Engine.Step(Frame);
    }
}
