/*
 * Drives the level scene through the test engine and checks what the game makes of it. Each test
 * first reaches a level through PlayLevel, Boot with Open, or the season menu, and later reloads
 * go through LoadLevel or Open without booting again. Input is simulated by turning world points
 * into screen pixels, pressing and releasing with a frame stepped between, so the game reads each
 * phase on its own frame. Play runs frames until the level stops and fires scripted taps or drags
 * once the king passes each move's x. The static helpers read the current scene through Get and
 * Find on every call rather than holding references.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// These read through Get on every access, so each call returns the player's current transform
    /// and components rather than a copy taken earlier.
    /// </summary>
    static Vector3 King => Get("Player").transform.position;
    static PlayerController Pc => Get("Player").GetComponent<PlayerController>();
    static Rigidbody2D Body => Get("Player").GetComponent<Rigidbody2D>();
    static Animator Anim(GameObject go) => go.GetComponent<Animator>();
    static Vector3 V(float x, float y) => new Vector3(x, y);
    /// <summary>
    /// GameObject.Find returns only active objects, so a null here also covers an object that
    /// exists but is inactive.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name);

    // The first T on a placed object or below it.
    static T Placed<T>(string name) where T : Component => Under<T>(Find(name).transform);

    /// <summary>
    /// Depth-first search that checks the transform itself first, then each child in order. It
    /// returns null when nothing in the subtree has a T.
    /// </summary>
    static T Under<T>(Transform t) where T : Component
    {
        var found = t.GetComponent<T>();
        // The ?? stops any further search once a match is set, so the first match in child order
        // wins even though the loop still walks the remaining siblings.
        foreach (Transform child in t) found = found ?? Under<T>(child);
        return found;
    }

    // Every object of that name the level placed under that parent.
    static GameObject[] All(string parent, string name) =>
        Find(parent).transform.Cast<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray();

    /// <summary>
    /// The viewport point runs from 0 to 1 on each axis and is scaled to pixels. For example, (0.5,
    /// 0.25) on a 1000x600 screen gives (500, 150). The depth component is dropped.
    /// </summary>
    static Vector2 Screen(Vector3 world)
    {
        var v = Camera.main.WorldToViewportPoint(world);
        return new Vector2(v.x * UnityEngine.Screen.width, v.y * UnityEngine.Screen.height);
    }

    static void Tap(GameObject go) { Tap(go.transform.position); }

    /// <summary>
    /// A press and a release, each followed by its own frame, so the game sees a down and an up on
    /// separate frames.
    /// </summary>
    static void Tap(Vector3 world)
    {
        Engine.MouseDown(Screen(world));
        Engine.Step(Frame);
        Engine.MouseUp();
        Engine.Step(Frame);
    }

    /// <summary>
    /// Reloads the Level scene using only the level name. It relies on the boot state and level
    /// prefabs left by an earlier PlayLevel, and waits up to 5 s for the player to become active.
    /// </summary>
    static void LoadLevel(string level)
    {
        GameController.LoadLevelName = level;
        Engine.LoadScene("Level");
        Assert.True(Until(() => Get("Player").activeSelf, 5f));
        Engine.Step(Frame);
    }

    // The level scene with the level text placed and each object set up, before the king starts.
    static void Open(string level)
    {
        GameController.LoadLevelName = level;
        Engine.LoadScene("Level");
        // Unlike LoadLevel, this does not wait for the player to become active, so the tests can
        // check the placed objects before play begins.
        Engine.Step(Frame);
        Engine.Step(Frame);
    }

    [Fact]
    public void LevelTextBecomesObjectsUnderTheirParentsForItsSeason()
    {
        // Saved before PlayLevel, so the value is already in the saves when the level scene loads.
        // This test later expects no active Gift in 2-1.
        PlayerPrefs.SetString("S2Gifts", "10000");
        PlayLevel("2-1");

        Assert.Equal(2, LevelController.SeasonId);
        // Child index 1 depends on the order in which objects were placed under StaticLevel from
        // the level text.
        var floor = Find("StaticLevel").transform.GetChild(1);
        Assert.Equal(V(23.5f, -1), floor.position);
        Assert.Equal(new Vector3(13, 1, 1), floor.localScale);
        Assert.Equal("Floor2", floor.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(2, Anim(floor.gameObject).GetInteger("BackID"));
        var carpet = Find("Carpet").GetComponent<CarpetMain>();
        Assert.Equal("Environment", carpet.transform.parent.name);
        Assert.Equal(V(13, 1.5f), carpet.Carpet.transform.position);
        Assert.Equal(V(16, -0.875f), carpet.Destination.transform.position);
        Assert.Null(Find("Gift"));
        var music = Get("LevelMusic").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.clip.name == "season2");
        var back2 = Find("Background").transform;
        Assert.Equal(4.3f, back2.GetChild(1).localPosition.x, 3);
        // The tile count is taken before running, so the check after 4 s can see new tiles appear
        // as the background moves to a negative x.
        int tiles = back2.childCount;
        Run(4f);
        Assert.True(back2.childCount > tiles && back2.position.x < 0);
    }

    [Fact]
    public void LineFormatPlacesEachObjectAndHandsItsSettings()
    {
        // Level files write a decimal point, whatever the player's locale.
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes a comma as its decimal separator, so parsing that followed the current
        // culture would misread values such as 0.875. The finally block restores the culture for
        // the tests that follow, which run one at a time.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { LineFormat(); }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    /// <summary>
    /// Only Boot and the prefab registration run here, then Open three times. Each level's objects
    /// are checked as placed, before the king moves.
    /// </summary>
    void LineFormat()
    {
        Boot();
        Scenes.RegisterLevelPrefabs();
        Open("1-2");
        Assert.Equal("1", Find("1(Clone)").GetComponent<ShowFUE>().Id);
        var bridge = Find("LeverBridge").GetComponent<BridgeMain>();
        Assert.Equal(new[] { V(23, 1), V(26, -0.875f) }, new[] { bridge.Lever, bridge.Trigger }.Select(g => g.transform.position));
        Assert.Equal(30f, bridge.Lever.transform.localEulerAngles.z, 3);
        Assert.Equal(270f, bridge.Trigger.transform.localEulerAngles.z, 3);
        // An x-scale of -1 means the lever and its trigger are placed mirrored.
        Assert.True(bridge.Lever.transform.localScale.x == -1 && bridge.Trigger.transform.localScale.x == -1);
        Assert.Equal(1, Find("Gift").GetComponent<SpecialItem>().GiftId);

        Open("2-1");
        var halberd = Find("Halberd").transform;
        Assert.Equal("Obstacles", halberd.parent.name);
        Assert.Equal(V(9, 0.25f), halberd.position);
        // 345 is how Unity reports a rotation of -15 degrees. The local x-scale of -2 mirrors the
        // halberd and doubles its width.
        Assert.Equal(345f, halberd.eulerAngles.z, 3);
        Assert.Equal(new Vector3(-2, 1, 1), halberd.localScale);
        var cage = Find("RopeCage").GetComponent<RCMain>();
        var sp = Find("SPlatform").GetComponent<SPlatformMain>();
        Assert.Equal(new[] { V(19, 1.5f), V(21, 1.5f), V(31, -0.875f), V(32, -0.875f) },
            new[] { cage.Platform, cage.Destination, sp.Platform, sp.Destination }.Select(g => g.transform.position));
        Assert.Null(cage.Destination.GetComponent<SpriteRenderer>());

        Open("2-2");
        var hook = Find("PlatformHook").GetComponent<PlatformMain>();
        Assert.Equal(new[] { V(18, 1), V(21, 1.5f), V(21, -0.875f) }, new[] { hook.Hook, hook.Platform, hook.Destination }.Select(g => g.transform.position));
    }

    [Fact]
    public void KingRunsWithCameraCrowdAndBarThenFinishSavesAndQueuesTheWin()
    {
        PlayLevel("1-1");
        Assert.Null(Find("LevelLoadScreen"));
        Assert.True(Get("Ui").activeSelf);
        float speed = Pc.Speed;
        Run(2f);
        // Worked through: after 2 s the speed should be the starting speed plus 2 * 0.85 / 10,
        // which is 0.17 more, within 0.01.
        Assert.Equal(speed + 2f * 0.85f / 10, Pc.Speed, 0.01f);
        Assert.Equal(Pc.Speed, Body.velocity.x, 0.001f);
        Assert.Equal(King.x + 5.2f, Get("Camera").transform.position.x, 0.3f);
        // The crowd must be faster than the king was at the start, by 0.1, but slower than the
        // king is now, by 0.02, so it gains without catching up.
        Assert.InRange(Get("Crowd").GetComponent<Rigidbody2D>().velocity.x, speed + 0.1f, Pc.Speed - 0.02f);
        // The king's marker offset grows linearly with x: at King.x = 6 it is 25 + 61.67 * 6,
        // about 395. The crowd's marker stays at the 25 start.
        Assert.Equal(25 + 740 / 12f * King.x, Get("KingMark").GetComponent<UIAnchor>().pixelOffset.x, 0.01f);
        Assert.Equal(25f, Get("CrowdMark").GetComponent<UIAnchor>().pixelOffset.x);

        // The wait for FinishPopup that follows shows that this GUI click at (250, 25) ends the
        // level in this setup.
        Engine.GuiClick(new Vector2(250, 25));
        Assert.True(Until(() => Get("FinishPopup").activeSelf, 3f));
        Assert.Equal(new[] { "[C]" }, Get("FinishPopups").GetComponent<PopupsRoot>().Queue);
        Assert.False(LevelController.IsPlaying);
        Assert.True(Get("Crowd").GetComponent<Crowd>().Stopped);
        // Reset tears the scene down first. The completed count is then read from the saves file,
        // which this test's environment variable still points to.
        Engine.Reset();
        Assert.Equal(1, PlayerPrefs.GetInt("Season1LevelsCompleted"));
    }

    [Fact]
    public void EachHazardKillsByItsTypeAndTheLevelIsLost()
    {
        PlayLevel("1-3");
        // Puts the named hazard dx units ahead of the king along x, keeping the hazard's own y.
        Action<string, float> near = (name, dx) => Find(name).transform.position = King + V(dx, 0);
        var cases = new (string death, Action put)[]
        {
            ("Death_Fire", () => near("Fire", 1)),
            ("Death_LostGold", () => near("Saw", 1)),
            ("Death_Fall", () => near("WoodSpikes", 1)),
            ("Death_Fall", () =>
            {
                // The test waits for the mechanism's animator to stop before moving the spikes 7
                // ahead of the king, then waits for it to start again. This way the spikes are in
                // place when the mechanism next moves.
                var spikes = Find("Spikes").transform;
                var mechanism = Anim(Find("Mechanism"));
                Assert.True(Until(() => mechanism.speed == 0, 1f));
                spikes.position = new Vector3(King.x + 7, spikes.position.y);
                Assert.True(Until(() => mechanism.speed == 1, 1f));
            }),
            ("Death_LostGold", () => near("BearTrap", 1)),
            ("Death_Water", () => near("Acid", 1)),
            ("Death_LostGold", () => Get("Player").transform.position = new Vector3(Find("Death").transform.position.x - 1, King.y)),
            ("Death_Fall", () =>
            {
                // The king is raised 3 units and sent down at 8 per second, which should end in a
                // fall death.
                Get("Player").transform.position += V(0, 3);
                Body.velocity = new Vector2(2, -8);
            }),
            (null, () => Get("Crowd").transform.position = King),
        };
        for (int i = 0; i < cases.Length; i++)
        {
            // Every case after the first reloads 1-3 so the king is alive again. Lives are not
            // reset by the reload.
            if (i > 0) LoadLevel("1-3");
            var c = cases[i];
            c.put();
            // The case index is the failure message, so a failing assertion names the case.
            Assert.True(Until(() => !LevelController.KingAlive, 6f), i.ToString());
            foreach (var death in new[] { "Death_Fire", "Death_Fall", "Death_LostGold", "Death_Water" })
                Assert.True(Anim(Get("King")).GetBool(death) == (death == c.death), i + death);
            Assert.Equal(Vector2.zero, Body.velocity);
            Assert.True(Get("Crowd").GetComponent<Crowd>().Stopped);
            Assert.False(GameCamera.IsMoving);
            // The expected count is 9 - i: 9 after the first case and 1 after the ninth. This
            // requires each lost life to carry over across reloads.
            Assert.Equal(9 - i, LivesManager.Instance.Lives);
            Assert.True(Until(() => Get("LosePopup").activeSelf, 2f));
            Assert.Equal(new[] { "[L]" }, Get("FinishPopups").GetComponent<PopupsRoot>().Queue);
        }
        Assert.Equal(1, AchievementController.AProgress[8]);
    }

    [Fact]
    public void TapsWorkTheLevelMachines()
    {
        // Marks tutorial 1 as seen, which the tutorial test shows happens once its picture is
        // dismissed, so the tutorial zone in 1-2 does not pause play here.
        SavesManager.SetInt("FUE1", 1);
        PlayLevel("1-2");
        var lift = Find("Elevator").GetComponent<Elevator>();
        var ramp = Find("Ramp").GetComponent<Ramp>();
        var rope = Placed<RopeCrate>("RopeCrate");
        var crate = rope.Crate.gameObject;
        var line = Placed<LineRenderer>("RopeCrate");
        var bellows = Find("Bellows");
        var fire = Find("Fire");
        var bridge = Find("LeverBridge").GetComponent<BridgeMain>();
        var lever = bridge.Lever;
        var bell = Find("Bell");
        var deaths = All("Obstacles", "Death");
        GameObject near = deaths[0], far = deaths[1];
        var pendulum = Find("Pendulum").transform;
        // The test waits for the pendulum to reach more than 85 degrees from hanging straight down
        // before any taps.
        Assert.True(Until(() => Swing(pendulum) > 85, 3f));
        Assert.False(Find("CrateDrop(Clone)"));
        var down = lift.ColliderPlatform.transform.position.y;
        // The rope line's second point follows the first rope fragment, offset by -2 in z.
        Assert.Equal(line.transform.Find("rope_fragment1").position + new Vector3(0, 0, -2), line.positions[1]);
        // The lever and the elevator are each tapped twice in this single pass. The checks after
        // 1.2 s still expect the lever active and the elevator one unit up.
        foreach (var go in new[] { lift.gameObject, ramp.gameObject, rope.gameObject, bellows, lever, lever, bell, lift.gameObject }) Tap(go);
        // Right after the taps, only the nearer of the two Death objects has changed its State.
        Assert.Equal(1, Anim(near).GetInteger("State"));
        Assert.Equal(0, Anim(far).GetInteger("State"));
        Run(1.2f);
        Assert.Equal(down + 1, lift.ColliderPlatform.transform.position.y, 3);
        Assert.Equal(36f, ramp.AxisCollider.localEulerAngles.z, 1);
        // Unity's bool conversion is false for destroyed objects, so !rope and !fire pass once
        // both are destroyed.
        Assert.True(!rope && !fire && crate.GetComponent<HingeJoint2D>() == null);
        Assert.True(Find("CrateDrop(Clone)") && crate.GetComponent<Rigidbody2D>().velocity.y == 0);
        Assert.Equal(-0.35f, crate.transform.position.y, 3);
        Assert.True(Anim(bellows).GetBool("Activated") && Anim(lever).GetBool("Active"));
        Assert.Equal(0f, bridge.Trigger.transform.localEulerAngles.z, 1);
        // Tapping the elevator, ramp and lever again returns each one: the platform to its start
        // height, the ramp to 9 degrees and the trigger to 270.
        foreach (var go in new[] { lift.gameObject, ramp.gameObject, lever }) Tap(go);
        Run(1f);
        Assert.Equal(down, lift.ColliderPlatform.transform.position.y, 3);
        Assert.Equal(9f, ramp.AxisCollider.localEulerAngles.z, 1);
        Assert.Equal(270f, bridge.Trigger.transform.localEulerAngles.z, 1);
        Assert.True(!near && far);

        // Frozen at the end of a swing, then hung so that its blade stands in the king's path: it stuns him.
        Get("Player").transform.position = V(9.5f, -0.25f);
        Assert.True(Until(() => Swing(pendulum) > 85, 3f));
        Tap(Blade(pendulum));
        // The angle is captured after the tap, and the later check needs it unchanged after the
        // move, so the tap left the pendulum frozen.
        var angle = pendulum.eulerAngles.z;
        // Shifts the pivot by the gap between the blade and a point 2 ahead of the king. For
        // example, a blade at (12, -1) and a target at (11.5, -0.25) give a shift of (-0.5, 0.75).
        pendulum.position += King + V(2, 0) - Blade(pendulum);
        Assert.True(Until(() => AchievementController.AProgress[4] == 1, 2f));
        Assert.Equal(angle, pendulum.eulerAngles.z);
        Assert.True(LevelController.KingAlive);
    }

    /// <summary>
    /// DeltaAngle maps Unity's 0 to 360 reading onto -180 to 180, so the absolute value is the
    /// distance from hanging straight down. For example, 275 gives -85, so the result is 85.
    /// </summary>
    static float Swing(Transform pendulum) => Mathf.Abs(Mathf.DeltaAngle(0, pendulum.eulerAngles.z));

    // The middle of the pendulum's blade, which hangs below its pivot.
    static Vector3 Blade(Transform pendulum) => pendulum.TransformPoint(V(0, -2.6f));

    /// <summary>
    /// Returns a delegate so the position is read when the move fires, not when the move list is
    /// built.
    /// </summary>
    static Func<Vector3> Pos(GameObject go) => () => go.transform.position;

    // Plays on until the level ends, working each thing once the king has come so far and it is
    // ready (its point is set): a tap on it, or a drag of it onto a place. Gives the king's
    // highest point before x 6 (over 1-2's ramp).
    static float Play(params (float x, Func<Vector3> at, Vector3? onto)[] moves)
    {
        float top = King.y;
        var left = moves.ToList();
        Until(() =>
        {
            if (King.x < 6) top = Mathf.Max(top, King.y);
            // Picks the first remaining move whose x the king has reached and whose point has a y
            // below 99. A y of 99 marks a move that is not ready yet, and an x of 99 keeps a move
            // from firing unless the king gets that far.
            var move = left.FirstOrDefault(m => King.x >= m.x && m.at().y < 99);
            // The default tuple from FirstOrDefault has a null delegate, which means no move is
            // due this frame.
            if (move.at != null)
            {
                // Removed before acting, so each move fires once and at most one move fires per
                // frame.
                left.Remove(move);
                if (move.onto == null) Tap(move.at());
                else Drag(move.at(), move.onto.Value);
            }
            // Until's default 30-second limit applies here, and its result is ignored. The caller
            // checks the outcome instead.
            return !LevelController.IsPlaying;
        });
        return top;
    }

    /// <summary>
    /// This overload shadows GameTest's Drag. It presses on the start point, moves toward the
    /// target for 25 frames, then releases without stepping. The next frame of Play's loop is the
    /// one that reads the release.
    /// </summary>
    static void Drag(Vector3 from, Vector3 onto)
    {
        Engine.MouseDown(Screen(from));
        Engine.Step(Frame);
        for (int i = 0; i < 25; i++)
        {
            Engine.MouseMove(Screen(onto));
            Engine.Step(Frame);
        }
        Engine.MouseUp();
    }

    // Level 1-2 as a player taps it; the pendulum while it is up at the end of its swing.
    static float Play12(bool ramp, bool lever)
    {
        var pendulum = Find("Pendulum").transform;
        var bells = All("Triggers", "Bell");
        // An x of 99 disables the ramp or lever tap when its flag is false.
        return Play((ramp ? 0 : 99, Pos(Find("Ramp")), null), (3, Pos(Find("Bellows")), null), (10, Pos(Find("Elevator")), null),
            (16, Pos(bells[0]), null), (lever ? 18 : 99, Pos(Find("Lever")), null),
            (27, () => Swing(pendulum) > 80 ? Blade(pendulum) : V(0, 99), null), (33, Pos(bells[1]), null));
    }

    // Starts a level from its season's level select, with the levels before it done.
    static void FromLevelSelect(int level)
    {
        // Saves level - 1 as completed before the menu opens. For example, level 3 saves 2 and
        // then clicks the button named 1-3.
        PlayerPrefs.SetInt("Season1LevelsCompleted", level - 1);
        OpenMenu("Season1");
        Scenes.RegisterLevelPrefabs();
        Engine.Click(Get("1-" + level));
        // The wait needs both the Level scene and an active player, because the click only starts
        // the load.
        Assert.True(Until(() => Application.loadedLevelName == "Level" && Get("Player").activeSelf, 5f));
    }

    // The win: the king alive, the gift's key popup first, the progress saved.
    static void Won(int level)
    {
        Assert.True(LevelController.KingAlive);
        Assert.True(Until(() => Get("KeyPopup").activeSelf, 3f));
        Assert.Equal(level, PlayerPrefs.GetInt("Season1LevelsCompleted"));
    }

    [Fact]
    public void Level12IsWonFromLevelSelectWithTheRightTaps()
    {
        SavesManager.SetInt("FUE1", 1);
        FromLevelSelect(2);
        Play12(true, true);
        Won(2);
    }

    [Fact]
    public void Level13IsWonFromLevelSelectByDraggingAndTapping()
    {
        FromLevelSelect(3);
        var buckets = All("Environment", "Backet");
        Func<string, Vector3> at = name => Find(name).transform.position;
        // The drag targets come from at, which reads positions now, while the start points come
        // from Pos and are read when each move fires.
        Play((0, Pos(buckets[0]), at("Tar")), (1, Pos(Find("Rock")), at("BearTrap")), (4, Pos(buckets[1]), at("Fire")),
            (15, Pos(Find("Bell")), null), (18, Pos(Find("Ramp")), null), (22, Pos(Find("Elevator")), null), (25, Pos(Find("Carpet")), null));
        Won(3);
    }

    [Fact]
    public void RampThrowsHigherTurnedUpAndTheRaisedBridgeDropsTheKingIntoItsPit()
    {
        SavesManager.SetInt("FUE1", 1);
        PlayLevel("1-2");
        // A tapped ramp lifts the king above 1.3 before x 6. Leaving the lever alone gives a fall
        // death between x 25 and 27 at the cost of one life.
        Assert.True(Play12(true, false) > 1.3f);
        Assert.True(Anim(Get("King")).GetBool("Death_Fall"));
        Assert.InRange(King.x, 25, 27);
        Assert.Equal(9, LivesManager.Instance.Lives);
        Assert.True(Until(() => Get("LosePopup").activeSelf, 2f));

        LoadLevel("1-2");
        // Without the ramp tap, the king stays below 0.2 and falls before x 6.
        Assert.True(Play12(false, true) < 0.2f);
        Assert.True(King.x < 6 && Anim(Get("King")).GetBool("Death_Fall"));
    }

    [Fact]
    public void ClicksAndDragsMoveStopAndBreakThings()
    {
        PlayLevel("2-1");
        var carpet = Placed<Carpet>("Carpet");
        var halberd = Find("Halberd").GetComponent<Halberd>();
        var knight = Find("Knight").GetComponent<Knight>();
        var part = knight.transform.GetChild(0).gameObject;
        var mill = Find("Mill").GetComponent<Mill>();
        var wheel = mill.MillTransform;
        var rc = Placed<RCPlatform>("RopeCage");
        var sp = Placed<SPlatform>("SPlatform");
        var pump = Find("WaterPump").GetComponent<WaterPump>();
        var fire = Find("Fire");
        var rock = Find("Rock").GetComponent<Rigidbody2D>();
        var carpetTo = carpet.Destination.position;
        var rcTo = rc.Destination.position;
        var spAt = sp.transform.position;
        // One tap on each machine. The checks that follow come right after the taps, then again
        // after 1.5 s of play.
        foreach (var c in new Component[] { carpet, halberd, knight, mill, rc, sp, pump }) Tap(c.gameObject);
        var turn = wheel.eulerAngles.z;
        // The knight's part is detached and no longer kinematic, and its child collider is
        // switched on.
        Assert.True(knight.transform.childCount == 0 && !part.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(part.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled);
        Assert.True(rc.Anim.GetBool("Active"));
        // The position is taken again after the tap, so the check after 1.5 s can show the
        // platform has stopped there.
        Assert.NotEqual(spAt, sp.transform.position);
        spAt = sp.transform.position;
        Run(1.5f);
        Assert.Equal(90f, halberd.transform.localEulerAngles.z, 1);
        Assert.Equal(turn, wheel.eulerAngles.z);
        Assert.Equal(rcTo, rc.transform.position);
        Assert.Equal(spAt, sp.transform.position);
        Assert.True(Find("WaterParticle") && !fire);
        Assert.True(Until(() => carpet.transform.position == carpetTo, 3f));
        // A second tap on the pump ends the water, after which the mill wheel turns again and the
        // platform moves on.
        Tap(pump.gameObject);
        Run(2.5f);
        Assert.Null(Find("WaterParticle"));
        Assert.NotEqual(turn, wheel.eulerAngles.z);
        Assert.NotEqual(spAt, sp.transform.position);

        Engine.MouseDown(Screen(rock.transform.position));
        Engine.Step(Frame);
        // Pressing on the rock creates a helper object whose joint holds the rock while the mouse
        // is down.
        var joint = Find("[Rigidbody2D_dragger]").GetComponent<RelativeJoint2D>();
        Assert.Same(rock, joint.connectedBody);
        // The rock's drag is raised to 10 only while it is held; the release check expects 0.
        Assert.Equal(10f, rock.drag);
        Assert.NotNull(rock.transform.Find("DragTrail"));
        var to = Screen(rock.transform.position + V(1, 1));
        var rest = rock.transform.position;
        Engine.MouseMove(to);
        Engine.Step(Frame);
        // The joint's anchor follows the mouse's world x within three decimal places.
        Assert.Equal(Camera.main.ScreenToWorldPoint(to).x, joint.transform.position.x, 3);
        Run(1f);
        Assert.True(rock.transform.position.y > rest.y + 0.8f && rock.transform.position.x > rest.x + 1);
        Engine.MouseUp();
        Run(0.2f);
        // Releasing resets the drag and clears the joint's body. The rock then falls back to the y
        // it started from.
        Assert.True(rock.drag == 0 && joint.connectedBody == null);
        Assert.True(Until(() => rock.velocity.y == 0, 2f));
        Assert.Equal(rest.y, rock.transform.position.y, 3);
    }

    [Fact]
    public void TarSlowsLevelStunsStackSavesHelpersClearHazardsAndFanAndRampLift()
    {
        PlayLevel("2-2");
        var buckets = All("Environment", "Backet");
        var fire = Find("Fire");
        var hook = Placed<PlatformHook>("PlatformHook");
        var lowered = hook.Destination.position.y;
        // The buckets are moved straight onto their targets instead of being dragged. The first is
        // used up along with the fire, and the second is attached to the hook.
        buckets[0].transform.position = fire.transform.position;
        buckets[1].transform.position = hook.transform.position;
        Run(0.1f);
        Assert.True(!fire && !buckets[0]);
        Assert.Same(hook.transform, buckets[1].transform.parent);
        // The bucket hangs 0.46 below the hook's origin, with its body removed and its collider
        // off.
        Assert.Equal(hook.transform.position + V(0, -0.46f), buckets[1].transform.position);
        Assert.True(buckets[1].GetComponent<Rigidbody2D>() == null && !buckets[1].GetComponent<BoxCollider2D>().enabled);

        Assert.True(Until(() => Pc.SpeedFactor == 0.5f, 3f));
        Engine.Step(Frame);
        // While the speed factor is 0.5, the king's horizontal velocity is half his speed.
        Assert.Equal(Pc.Speed / 2, Body.velocity.x, 3);
        Assert.True(Until(() => Pc.SpeedFactor == 1f, 3f));
        var wall = Find("Wall").transform;
        var wallAt = wall.position;
        // A wall placed 2 ahead of the king should stun him and slow him by more than 0.3. It is
        // moved back afterwards so the rest of the run is not blocked.
        wall.position = new Vector3(King.x + 2, wallAt.y);
        Assert.True(Until(() => AchievementController.AProgress[4] == 1, 3f));
        Assert.True(Body.velocity.x < Pc.Speed - 0.3f);
        wall.position = wallAt;
        Assert.Equal(lowered, hook.Platform.position.y, 3);
        Assert.True(Anim(Find("Barrel")).GetBool("Active"));

        var straw = Find("Stack");
        // The king is raised 4 with a downward velocity, and the straw is put under him. The
        // landing must first set DieOnLanding and then clear it.
        Get("Player").transform.position += V(0, 4);
        straw.transform.position = King + V(1, -4);
        Body.velocity = new Vector2(2, -8);
        Assert.True(Until(() => Pc.DieOnLanding, 1f));
        Assert.True(Until(() => Get("FallArrow").GetComponent<SpriteRenderer>().enabled, 3f));
        Assert.True(Until(() => !Pc.DieOnLanding, 1f));
        // Exactly 2.32 upward, as the straw's bounce sets it.
        Assert.Equal(2.32f, Body.velocity.y);
        Assert.True(Anim(straw).GetBool("Deactivated"));
        Assert.True(LevelController.KingAlive);

        // Vertical velocity is zeroed so the fan's lift can be measured from rest.
        Body.velocity = new Vector2(Body.velocity.x, 0);
        var fan = Find("Fan");
        fan.transform.position = King + V(1, 0);
        // The press is held over the fan until the king rises faster than 1, then released.
        Engine.MouseDown(Screen(fan.transform.position));
        Assert.True(Until(() => Body.velocity.y > 1f, 1f));
        Engine.MouseUp();
        Assert.True(Until(() => Body.velocity.y == 0, 2f));
        Find("RampJump").transform.position = King + V(1, 0);
        // The ramp sets an upward velocity of exactly 7, after which the king lands back at y
        // -0.25.
        Assert.True(Until(() => Body.velocity.y == 7f, 2f));
        Assert.True(Until(() => Body.velocity.y == 0, 3f));
        Assert.Equal(-0.25f, King.y, 3);
        Assert.True(LevelController.KingAlive);
    }

    [Fact]
    public void TutorialZoneSlowsThenPausesWithItsPictureUntilATapOncePerId()
    {
        PlayLevel("1-2");
        var first = Find("1(Clone)");
        // The tutorial zone first lowers the time scale below 0.8, and only later shows its
        // picture and stops time.
        Assert.True(Until(() => Time.timeScale < 0.8f, 2f));
        Assert.False(Get("FueImage").activeSelf);
        Assert.True(Until(() => Get("FueImage").activeSelf, 2f));
        Assert.True(Get("FueBack").activeSelf && LevelController.Paused);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("1", Get("FueImage").GetComponent<UITexture>().mainTexture.name);
        // A tap right away does not close the picture.
        Tap(first);
        Assert.True(Get("FueImage").activeSelf);
        // Game time is stopped at scale 0, so the wait is in real time. The test then keeps
        // tapping for up to 5 s until the picture closes.
        Thread.Sleep(2500);
        Assert.True(SpinWait.SpinUntil(() => { Tap(first); return !Get("FueImage").activeSelf; }, 5000));
        Assert.False(Get("FueBack").activeSelf || first.activeSelf || LevelController.Paused);
        Assert.Equal(0.85f, Time.timeScale);
        Assert.Equal(1, SavesManager.GetInt("FUE1"));

        // On reload the zone's object is still active, but the king passes it with the time scale
        // unchanged at 0.85.
        LoadLevel("1-2");
        var again = Find("1(Clone)");
        Assert.True(Until(() => King.x > again.transform.position.x + 1, 3f));
        Assert.Equal(0.85f, Time.timeScale);
        Assert.True(again.activeSelf);
    }

    [Fact]
    public void TutorialGallerySwipesAPageEachWayAndWrapsAround()
    {
        PlayLevel("1-1");
        Engine.Click(Get("PauseButton"));
        Engine.Click(Get("TipsOn"));
        var gallery = Get("FueGallery").GetComponent<FUEScrollMain>();
        GameObject a = Get("FueCard0"), b = Get("FueCard1");
        Engine.Step(Frame);
        Assert.Equal("- 1 -", gallery.PageLabel.text);
        Assert.Equal("1", a.GetComponent<UITexture>().mainTexture.name);
        // The swipe presses and moves but never releases the mouse.
        Action<float, float> swipe = (from, to) =>
        {
            Engine.MouseDown(new Vector2(from, 500));
            Engine.Step(Frame);
            Engine.MouseMove(new Vector2(to, 500));
            Engine.Step(Frame);
        };
        // A 20-pixel move leaves the page unchanged.
        swipe(500, 480);
        Assert.Equal(0, gallery.SelectedId);
        // Swiping right from the first page wraps round to page 11, whose SelectedId is 10.
        swipe(500, 600);
        Assert.Equal("- 11 -", gallery.PageLabel.text);
        Assert.Equal("11", b.GetComponent<UITexture>().mainTexture.name);
        swipe(600, 400);
        Assert.Equal(10, gallery.SelectedId);
        Run(1f);
        // After the move settles, the second card sits at the centre and the first is parked at
        // 1500.
        Assert.Equal(0f, b.transform.localPosition.x);
        Assert.Equal(1500f, a.transform.localPosition.x);
        // The test keeps swiping left until the id changes. Going forward from page 11 wraps back
        // to page 1.
        Assert.True(SpinWait.SpinUntil(() => { swipe(500, 400); return gallery.SelectedId != 10; }, 3000));
        Assert.Equal("- 1 -", gallery.PageLabel.text);
    }
}
