using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static Vector3 King => Get("Player").transform.position;
    static PlayerController Pc => Get("Player").GetComponent<PlayerController>();
    static Rigidbody2D Body => Get("Player").GetComponent<Rigidbody2D>();
    static Animator Anim(GameObject go) => go.GetComponent<Animator>();

    static GameObject At(string name, Vector3 p, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = p;
        return go;
    }

    static GameObject Box(string name, Vector3 p, bool trigger = false, Transform parent = null)
    {
        var go = At(name, p, parent);
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return go;
    }

    static T Put<T>(string name, Vector3 p, bool trigger = false, Transform parent = null) where T : Component
    {
        return Box(name, p, trigger, parent).AddComponent<T>();
    }

    static Vector3 V(float x, float y) => new Vector3(x, y);

    static GameObject Kid(GameObject parent, string name) => At(name, Vector3.zero, parent.transform);

    static void Rig<T>(string path, params string[] kids) where T : Component
    {
        Engine.Prefab(path, go =>
        {
            var main = go.AddComponent<T>();
            foreach (var n in kids) typeof(T).GetField(n).SetValue(main, Kid(go, n).AddComponent<SpriteRenderer>().gameObject);
        });
    }

    static Vector2 Screen(Vector3 world)
    {
        var v = Camera.main.WorldToViewportPoint(world);
        return new Vector2(v.x * UnityEngine.Screen.width, v.y * UnityEngine.Screen.height);
    }

    static void Tap(GameObject go)
    {
        Engine.MouseDown(Screen(go.transform.position));
        Engine.Step(Frame);
        Engine.MouseUp();
        Engine.Step(Frame);
    }

    static void LoadLevel(string level)
    {
        GameController.LoadLevelName = level;
        Engine.LoadScene("Level");
        Assert.True(Until(() => Get("Player").activeSelf, 5f));
        Engine.Step(Frame);
    }

    static void Run1_1()
    {
        PlayLevel("1-1");
        Engine.Step(Frame);
        GameObject.Find("FinishDoor").transform.position = V(100, 0);
    }

    [Fact]
    public void LevelTextBecomesObjectsUnderTheirParentsForItsSeason()
    {
        Boot();
        Scenes.RegisterLevelPrefabs();
        Engine.Prefab("Prefabs/StaticLevel/Floor", go =>
        {
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<SpriteInit>().SpriteFolderPath = "Images/Floors/Floor";
            go.AddComponent<Animator>();
            go.AddComponent<SpriteAnimatorInit>();
            go.AddComponent<BoxCollider2D>().size = new Vector2(1f, 0.5f);
        });
        Rig<CarpetMain>("Prefabs/Environment/Carpet", "Carpet", "Destination");
        Engine.Prefab("Backgrounds/Background2", go =>
        {
            var back = go.AddComponent<Background>();
            back.Env = new[] { Resources.Load<Sprite>("Images/Backgrounds/Season2") };
            back.Distance = 4.27f;
            back.SpeedMultiplier = 0.1f;
        });
        GameController.S2Gifts = "10000";
        GameController.LoadSceneName = "Level";
        LoadLevel("2-1");

        Assert.Equal(2, LevelController.SeasonId);
        var floor = GameObject.Find("StaticLevel").transform.GetChild(1);
        Assert.Equal(V(10, -1), floor.position);
        Assert.Equal(new Vector3(10, 1, 1), floor.localScale);
        Assert.Equal("Floor2", floor.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(2, Anim(floor.gameObject).GetInteger("BackID"));
        var carpet = GameObject.Find("Environment").transform.GetChild(0).GetComponent<CarpetMain>();
        Assert.Equal(V(5, 0), carpet.transform.position);
        Assert.Equal(V(8, 1), carpet.Destination.transform.position);
        Assert.Null(GameObject.Find("Gift"));
        var music = Get("LevelMusic").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.clip.name == "season2");
        var back2 = GameObject.Find("Background").transform;
        Assert.Equal(4.3f, back2.GetChild(1).localPosition.x, 3);
        int tiles = back2.childCount;
        Run(4f);
        Assert.True(back2.childCount > tiles && back2.position.x < 0);
    }

    [Fact]
    public void LineFormatPlacesEachObjectAndHandsItsSettings()
    {
        var dir = Path.Combine(Path.GetTempPath(), "levels-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "Levels"));
        File.WriteAllText(Path.Combine(dir, "Levels", "3-1.txt"), string.Join("\r\n", "[FUE] 4", "[O] Spike|3,0.5|90|-2",
            "[T] PlatformHook|6,0|0|1:0,2|1,0|1,-2", "[E] RopeCage|9,1|0|1:0,-1|3,-1", "[E] SPlatform|12,1|0|1:0,1|2,1",
            "[T] LeverBridge|7,-1|0|1:-2,0.5|30|-1|1,0|0|-1", "[SP] Gift|9,0|0|1:S1Gifts|1", "[T] FinishDoor|20,0|0|1"));
        Environment.SetEnvironmentVariable("UNITY_RESOURCES", dir);
        try
        {
            Boot();
            Scenes.RegisterLevelPrefabs();
            Engine.Prefab("Prefabs/FUE/4", go => go.AddComponent<ShowFUE>().Id = "4");
            Engine.Prefab("Prefabs/Obstacles/Spike", go => { });
            Rig<PlatformMain>("Prefabs/TriggerSystems/PlatformHook", "Hook", "Platform", "Destination");
            Rig<RCMain>("Prefabs/Environment/RopeCage", "Platform", "Destination");
            Rig<SPlatformMain>("Prefabs/Environment/SPlatform", "Platform", "Destination");
            Rig<BridgeMain>("Prefabs/TriggerSystems/LeverBridge", "Lever", "Trigger");
            GameController.S1Gifts = "10000";
            GameController.LoadSceneName = "Level";
            LoadLevel("3-1");

            Assert.Equal(3, LevelController.SeasonId);
            Assert.Equal("4", GameObject.Find("4(Clone)").GetComponent<ShowFUE>().Id);
            var spike = GameObject.Find("Spike").transform;
            Assert.Equal("Obstacles", spike.parent.name);
            Assert.Equal(V(3, 0.5f), spike.position);
            Assert.Equal(90f, spike.eulerAngles.z, 3);
            Assert.Equal(new Vector3(-2, 1, 1), spike.localScale);
            var hook = GameObject.Find("PlatformHook").GetComponent<PlatformMain>();
            var cage = GameObject.Find("RopeCage").GetComponent<RCMain>();
            var bridge = GameObject.Find("LeverBridge").GetComponent<BridgeMain>();
            var sp = GameObject.Find("SPlatform").GetComponent<SPlatformMain>();
            Assert.Equal(new[] { V(6, 2), V(7, 0), V(7, -2), V(9, 0), V(12, 0), V(5, -0.5f), V(8, -1), V(12, 2), V(14, 2) },
                new[] { hook.Hook, hook.Platform, hook.Destination, cage.Platform, cage.Destination, bridge.Lever, bridge.Trigger, sp.Platform, sp.Destination }.Select(g => g.transform.position));
            Assert.Null(cage.Destination.GetComponent<SpriteRenderer>());
            Assert.Equal(30f, bridge.Lever.transform.localEulerAngles.z, 3);
            Assert.True(bridge.Lever.transform.localScale.x == -1 && bridge.Trigger.transform.localScale.x == -1);
            Assert.Equal(1, GameObject.Find("Gift").GetComponent<SpecialItem>().GiftId);
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_RESOURCES", null);
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void KingRunsWithCameraCrowdAndBarThenFinishSavesAndQueuesTheWin()
    {
        PlayLevel("1-1");
        Assert.Null(GameObject.Find("LevelLoadScreen"));
        Assert.True(Get("Ui").activeSelf);
        Scenes.Obj("EasyMode").AddComponent<EasyMode>().King = Get("Player").transform;
        float speed = Pc.Speed;
        Run(2f);
        Assert.Equal(speed + 2f * 0.85f / 10, Pc.Speed, 0.01f);
        Assert.Equal(Pc.Speed, Body.velocity.x, 0.001f);
        Assert.Equal(King.x + 5.2f, Get("Camera").transform.position.x, 0.3f);
        Assert.InRange(Get("Crowd").GetComponent<Rigidbody2D>().velocity.x, speed + 0.1f, Pc.Speed - 0.02f);
        Assert.Equal(25 + 740 / 12f * King.x, Get("KingMark").GetComponent<UIAnchor>().pixelOffset.x, 0.01f);
        Assert.Equal(25f, Get("CrowdMark").GetComponent<UIAnchor>().pixelOffset.x);

        Engine.GuiClick(new Vector2(250, 25));
        Assert.True(Until(() => Get("FinishPopup").activeSelf, 3f));
        Assert.Equal(new[] { "[C]" }, Get("FinishPopups").GetComponent<PopupsRoot>().Queue);
        Assert.False(LevelController.IsPlaying);
        Assert.True(Get("Crowd").GetComponent<Crowd>().Stopped);
        Engine.Reset();
        Assert.Equal(1, PlayerPrefs.GetInt("Season1LevelsCompleted"));
    }

    [Fact]
    public void EachHazardKillsByItsTypeAndTheLevelIsLost()
    {
        PlayLevel("1-1");
        Engine.Step(Frame);
        var cases = new (string death, float dx, Action<Vector3> put)[]
        {
            ("Death_Fire", 1, p => Put<Fire>("Fire", p, true)),
            ("Death_LostGold", 1, p =>
            {
                var saw = Box("Saw", p, true, At("Rail", p, At("Saws", p).transform).transform);
                saw.AddComponent<Saw>().Joint2D = saw.AddComponent<SliderJoint2D>();
            }),
            ("Death_Fall", 1, p => Put<Spikes2>("Spikes2", p)),
            ("Death_Fall", 7, p => Put<Spikes>("Spikes", p + V(0, -0.8f)).Mechanism = Put<Animator>("Mechanism", p + Vector3.up * 9)),
            ("Death_LostGold", 1, p => Put<Animator>("BearTrap", p, true).gameObject.AddComponent<BearTrap>()),
            ("Death_Water", 1, p => Put<Water_v2>("Acid", p, true).Type = "Acid"),
            ("Death_LostGold", 1, p =>
            {
                Put<Animator>("Death", p, true, GameObject.Find("Obstacles").transform)
                    .gameObject.AddComponent<Death>().SlashParticle = Scenes.Asset("Particles/Slash");
            }),
            ("Death_Fall", 0, p =>
            {
                var feet = Put<PlayerFallController>("Feet", p + V(0, -0.4f), true, Get("Player").transform);
                feet.Pl = Pc;
                feet.Player = Get("Player").transform;
                Box("Ground", p + V(0.5f, -1)).tag = "Level";
                Get("Player").transform.position += V(0, 2);
                Body.velocity = new Vector2(2, -8);
            }),
            (null, 0, p => Get("Crowd").transform.position = p),
        };
        for (int i = 0; i < cases.Length; i++)
        {
            if (i > 0) LoadLevel("1-1");
            var c = cases[i];
            c.put(King + V(c.dx, 0));
            Assert.True(Until(() => !LevelController.KingAlive, 6f), i.ToString());
            foreach (var death in new[] { "Death_Fire", "Death_Fall", "Death_LostGold", "Death_Water" })
                Assert.True(Anim(Get("King")).GetBool(death) == (death == c.death), i + death);
            var mechanism = GameObject.Find("Mechanism");
            if (mechanism) Assert.Equal(1f, Anim(mechanism).speed);
            Assert.Equal(Vector2.zero, Body.velocity);
            Assert.True(Get("Crowd").GetComponent<Crowd>().Stopped);
            Assert.False(GameCamera.IsMoving);
            Assert.Equal(9 - i, LivesManager.Instance.Lives);
            Assert.True(Until(() => Get("LosePopup").activeSelf, 2f));
            Assert.Equal(new[] { "[L]" }, Get("FinishPopups").GetComponent<PopupsRoot>().Queue);
        }
        Assert.Equal(1, AchievementController.AProgress[8]);
    }

    [Fact]
    public void TapsWorkTheLevelMachines()
    {
        Run1_1();
        Engine.Prefab(SoundData.GamePendulum, go => go.AddComponent<AudioSource>());
        var k = King + V(1.5f, 2.8f);
        var lift = Put<Elevator>("Elevator", k + V(2, 0));
        lift.gameObject.AddComponent<Animator>();
        lift.Height = 1;
        lift.ColliderPlatform = At("Lift", k + V(2, -1));
        var ramp = Put<Ramp>("Ramp", k + V(3.5f, 0));
        ramp.gameObject.AddComponent<Animator>();
        ramp.AxisCollider = Kid(ramp.gameObject, "Axis").transform;
        ramp.AxisCollider.localEulerAngles = new Vector3(0, 0, 9);
        var line = At("Rope", k + V(5, 1)).AddComponent<LineRenderer>();
        line.gameObject.AddComponent<RopeRenderer>().chains = 2;
        At("rope_fragment0", k + V(5, 1), line.transform);
        var node = At("rope_fragment1", k + V(5, 0), line.transform);
        var crate = At("Crate", k + V(5, -0.5f));
        crate.AddComponent<HingeJoint2D>();
        var rope = Put<RopeCrate>("RopeCrate", node.transform.position);
        rope.Crate = crate.AddComponent<Rigidbody2D>();
        rope.ConnectedNode = node.transform;
        var bellows = Put<Animator>("Bellows", k + V(6.5f, 0)).gameObject;
        var blow = Put<BellowsTrigger>("Blow", k + V(6.5f, -1.5f), true, bellows.transform).gameObject;
        blow.AddComponent<Rigidbody2D>();
        blow.SetActive(false);
        bellows.AddComponent<Bellows>().Trigger = blow;
        var fire = Put<Fire>("Fire", blow.transform.position, true);
        var lever = Put<Animator>("Lever", k + V(8, 0)).gameObject;
        var bridge = At("Bridge", k + V(8, -1.5f));
        bridge.transform.localEulerAngles = new Vector3(0, 0, 90);
        bridge.AddComponent<Bridge>();
        lever.AddComponent<LeverTrigger>().TriggerObject = bridge;
        var bell = Put<Animator>("Bell", k + V(9.5f, 0)).gameObject;
        bell.AddComponent<Rigidbody2D>();
        bell.AddComponent<Bell>().Range = 1;
        var near = At("Death", k + V(9.5f, -1.5f), GameObject.Find("Obstacles").transform);
        var far = At("Death", k + V(12.5f, 0), near.transform.parent);
        foreach (var d in new[] { near, far }) d.AddComponent<Animator>().gameObject.AddComponent<Death>();
        Engine.Step(Frame);
        Assert.Equal(new Vector3(k.x + 5, k.y, -2), line.positions[1]);
        foreach (var go in new[] { lift.gameObject, ramp.gameObject, rope.gameObject, bellows, lever, bell, lift.gameObject }) Tap(go);
        Assert.Equal(1, Anim(near).GetInteger("State"));
        Assert.Equal(0, Anim(far).GetInteger("State"));
        Run(1.2f);
        Assert.Equal(k.y, lift.ColliderPlatform.transform.position.y, 3);
        Assert.Equal(36f, ramp.AxisCollider.localEulerAngles.z, 1);
        Assert.True(!rope && !fire && crate.GetComponent<HingeJoint2D>() == null);
        Assert.True(Anim(bellows).GetBool("Activated") && Anim(lever).GetBool("Active"));
        Assert.Equal(0f, bridge.transform.localEulerAngles.z, 1);
        foreach (var go in new[] { lift.gameObject, ramp.gameObject, lever }) Tap(go);
        Run(1f);
        Assert.Equal(k.y - 1, lift.ColliderPlatform.transform.position.y, 3);
        Assert.Equal(9f, ramp.AxisCollider.localEulerAngles.z, 1);
        Assert.Equal(90f, bridge.transform.localEulerAngles.z, 1);
        Assert.True(!near && far);

        var pendulum = At("Pendulum", King + V(7.5f, 0));
        pendulum.AddComponent<PolygonCollider2D>().gameObject.AddComponent<Pendulum>();
        Assert.True(Until(() => pendulum.GetComponent<iTween>() != null, 3f));
        Tap(pendulum);
        var angle = pendulum.transform.eulerAngles.z;
        Assert.True(Until(() => AchievementController.AProgress[4] == 1, 2f));
        Assert.Equal(angle, pendulum.transform.eulerAngles.z);
        Assert.True(LevelController.KingAlive);
    }

    [Fact]
    public void ClicksAndDragsMoveStopAndBreakThings()
    {
        Run1_1();
        Engine.Prefab("Particles/DragTrail", go => go.AddComponent<ParticleSystem>());
        var k = King + V(2, 2.8f);
        var carpet = Put<Carpet>("Carpet", k);
        carpet.Destination = At("CarpetEnd", k + V(1, -1)).transform;
        var halberd = Put<Halberd>("Halberd", k + V(1.5f, 0));
        var knight = Put<Knight>("Knight", k + V(3, 0));
        var part = At("Helmet", k, knight.transform);
        part.AddComponent<Rigidbody2D>().isKinematic = true;
        part.AddComponent<CircleCollider2D>().enabled = false;
        part.AddComponent<PolygonCollider2D>().enabled = false;
        Box("Plume", k, false, part.transform).GetComponent<BoxCollider2D>().enabled = false;
        var mill = Put<Mill>("Mill", k + V(4.5f, 0));
        var wheel = mill.MillTransform = Kid(mill.gameObject, "Wheel").transform;
        var rc = Put<RCPlatform>("RCPlatform", k + V(6, 0));
        rc.Anim = rc.gameObject.AddComponent<Animator>();
        rc.Destination = At("RCEnd", k + V(8, 1)).transform;
        var sp = Put<SPlatform>("SPlatform", k + V(7.5f, -1.5f));
        sp.Destination = At("SPEnd", k + V(7.5f, 0.5f)).transform;
        var pump = Put<WaterPump>("WaterPump", k + V(0, -1.5f));
        var water = At("Nozzle", k + V(1, -1.5f), pump.transform).AddComponent<TrailWater>();
        water.ParticleName = "WaterParticle";
        water.UseCollider = true;
        water.LifeTime = 2;
        pump.Pump = water.gameObject;
        pump.Power = 50;
        var fire = Put<Fire>("Fire", k + V(2.5f, -1.5f), true);
        var rock = Put<Rigidbody2D>("Rock", k + V(4.5f, -1.5f));
        rock.tag = "Environment";
        Engine.Step(Frame);
        var spAt = sp.transform.position;
        foreach (var c in new Component[] { carpet, halberd, knight, mill, rc, sp, pump }) Tap(c.gameObject);
        var turn = wheel.eulerAngles.z;
        Assert.True(part.transform.parent == null && !part.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(part.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled);
        Assert.True(rc.Anim.GetBool("Active"));
        Assert.True(sp.transform.position.y > spAt.y);
        spAt = sp.transform.position;
        Run(1.5f);
        Assert.Equal(k + V(1, -1), carpet.transform.position);
        Assert.Equal(90f, halberd.transform.localEulerAngles.z, 1);
        Assert.Equal(turn, wheel.eulerAngles.z);
        Assert.Equal(new Vector2(k.x + 8, k.y), (Vector2)rc.transform.position);
        Assert.Equal(spAt, sp.transform.position);
        Assert.True(GameObject.Find("WaterParticle") && !fire);
        Tap(pump.gameObject);
        Run(2.5f);
        Assert.Null(GameObject.Find("WaterParticle"));
        Assert.NotEqual(turn, wheel.eulerAngles.z);
        Assert.NotEqual(spAt, sp.transform.position);

        Engine.MouseDown(Screen(rock.transform.position));
        Engine.Step(Frame);
        var joint = GameObject.Find("[Rigidbody2D_dragger]").GetComponent<RelativeJoint2D>();
        Assert.Same(rock, joint.connectedBody);
        Assert.Equal(10f, rock.drag);
        Assert.NotNull(rock.transform.Find("DragTrail"));
        var to = Screen(rock.transform.position + V(1, 1));
        Engine.MouseMove(to);
        Engine.Step(Frame);
        Assert.Equal(Camera.main.ScreenToWorldPoint(to).x, joint.transform.position.x, 3);
        Engine.MouseUp();
        Run(0.2f);
        Assert.True(rock.drag == 0 && joint.connectedBody == null);
    }

    [Fact]
    public void TarSlowsLevelStunsStackSavesHelpersClearHazardsAndFanAndRampLift()
    {
        Run1_1();
        var k = King;
        Put<Tar>("Tar", k + V(2.5f, 0), true);
        Box("Wall", k + V(5, 0), true).tag = "Level";
        var fire = Put<Fire>("Fire", k + V(2, 3), true);
        var bucket = Put<SandBacket>("Backet", k + V(4, 3));
        bucket.gameObject.AddComponent<Rigidbody2D>();
        var bucket2 = Put<Rigidbody2D>("Backet", k + V(6, 3)).gameObject;
        var hook = Put<PlatformHook>("Hook", k + V(8, 3), true);
        hook.Platform = At("HookPlatform", k + V(9, 1)).transform;
        hook.Destination = At("HookEnd", k + V(0, -0.5f)).transform;
        hook.Rope = At("HookRope", k + V(8, 3.5f));
        var arrow = At("FallArrow", k + V(0, 3)).AddComponent<FallArrow>();
        arrow.ThisSpriteRenderer = arrow.gameObject.AddComponent<SpriteRenderer>();
        arrow.ThisSpriteRenderer.enabled = false;
        arrow.King = Get("Player").transform;
        arrow.HeigthToShow = 3;
        Engine.Step(Frame);
        bucket.transform.position = fire.transform.position;
        bucket2.transform.position = hook.transform.position;
        Run(0.1f);
        Assert.True(!fire && !bucket);
        Assert.Same(hook.transform, bucket2.transform.parent);
        Assert.Equal(hook.transform.position + V(0, -0.46f), bucket2.transform.position);
        Assert.True(bucket2.GetComponent<Rigidbody2D>() == null && !bucket2.GetComponent<BoxCollider2D>().enabled);

        Assert.True(Until(() => Pc.SpeedFactor == 0.5f, 3f));
        Engine.Step(Frame);
        Assert.Equal(Pc.Speed / 2, Body.velocity.x, 3);
        Assert.True(Until(() => Pc.SpeedFactor == 1f, 3f));
        Assert.True(Until(() => AchievementController.AProgress[4] == 1, 3f));
        Assert.True(Body.velocity.x < Pc.Speed - 0.3f);
        Assert.Equal(k.y - 0.5f, hook.Platform.position.y, 3);
        Assert.True(Anim(GameObject.Find("Barrel")).GetBool("Active"));

        var straw = Put<Animator>("Straw", King + V(1, 0));
        Put<Stack>("Stack", straw.transform.position, true, straw.transform);
        Engine.Step(Frame);
        Get("Player").transform.position += V(0, 4);
        Body.velocity = new Vector2(2, -8);
        Assert.True(Until(() => Pc.DieOnLanding, 1f));
        Assert.True(Until(() => arrow.ThisSpriteRenderer.enabled, 3f));
        Assert.True(Until(() => !Pc.DieOnLanding, 1f));
        Assert.Equal(2.32f, Body.velocity.y);
        Assert.True(straw.GetBool("Deactivated"));
        Assert.True(LevelController.KingAlive);

        Body.velocity = new Vector2(Body.velocity.x, 0);
        var fan = Put<Fan>("Fan", King + V(1, 0), true);
        fan.GetComponent<BoxCollider2D>().size = new Vector2(4, 4);
        fan.Direction = At("Wind", fan.transform.position + V(0, 1)).transform;
        fan.Power = 20;
        Engine.MouseDown(Screen(fan.transform.position));
        Assert.True(Until(() => Body.velocity.y > 1f, 1f));
        Engine.MouseUp();
        Run(0.2f);
        Body.velocity = new Vector2(Body.velocity.x, 0);
        Put<Ramp02>("RampJump", King + V(1, 0), true);
        Assert.True(Until(() => Body.velocity.y == 7f, 2f));
    }

    [Fact]
    public void TutorialZoneSlowsThenPausesWithItsPictureUntilATapOncePerId()
    {
        PlayLevel("1-1");
        Func<GameObject> zone = () =>
        {
            var z = Put<ShowFUE>("Tutorial", King + V(1, 0), true);
            z.Id = "3";
            return z.gameObject;
        };
        var first = zone();
        Assert.True(Until(() => Time.timeScale < 0.8f, 2f));
        Assert.False(Get("FueImage").activeSelf);
        Assert.True(Until(() => Get("FueImage").activeSelf, 2f));
        Assert.True(Get("FueBack").activeSelf && LevelController.Paused);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("3", Get("FueImage").GetComponent<UITexture>().mainTexture.name);
        Tap(first);
        Assert.True(Get("FueImage").activeSelf);
        Thread.Sleep(2500);
        Assert.True(SpinWait.SpinUntil(() => { Tap(first); return !Get("FueImage").activeSelf; }, 5000));
        Assert.False(Get("FueBack").activeSelf || first.activeSelf || LevelController.Paused);
        Assert.Equal(0.85f, Time.timeScale);
        Assert.Equal(1, SavesManager.GetInt("FUE3"));

        var again = zone();
        Run(1f);
        Assert.Equal(0.85f, Time.timeScale);
        Assert.True(again.activeSelf);
    }

    [Fact]
    public void TutorialGallerySwipesAPageEachWayAndWrapsAround()
    {
        FUEScrollMain gallery = null;
        GameObject a = null, b = null;
        Engine.Build(() =>
        {
            a = Scenes.Obj("CardA");
            b = Scenes.Obj("CardB");
            foreach (var card in new[] { a, b })
            {
                card.AddComponent<UITexture>();
                Scenes.Tween<TweenPosition>(card);
            }
            a.AddComponent<FUEScrollElement>().LinkedElement = b;
            b.AddComponent<FUEScrollElement>().LinkedElement = a;
            gallery = Scenes.Obj("Gallery").AddComponent<FUEScrollMain>();
            gallery.SelectedElement = a;
            gallery.PageLabel = Scenes.Obj("Page").AddComponent<UILabel>();
        });
        Engine.Step(Frame);
        Assert.Equal("- 1 -", gallery.PageLabel.text);
        Assert.Equal("1", a.GetComponent<UITexture>().mainTexture.name);
        Action<float, float> swipe = (from, to) =>
        {
            Engine.MouseDown(new Vector2(from, 500));
            Engine.Step(Frame);
            Engine.MouseMove(new Vector2(to, 500));
            Engine.Step(Frame);
        };
        swipe(500, 480);
        Assert.Equal(0, gallery.SelectedId);
        swipe(500, 600);
        Assert.Equal("- 11 -", gallery.PageLabel.text);
        Assert.Equal("11", b.GetComponent<UITexture>().mainTexture.name);
        swipe(600, 400);
        Assert.Equal(10, gallery.SelectedId);
        Run(1f);
        Assert.Equal(0f, b.transform.localPosition.x);
        Assert.Equal(1500f, a.transform.localPosition.x);
        Assert.True(SpinWait.SpinUntil(() => { swipe(500, 400); return gallery.SelectedId != 10; }, 3000));
        Assert.Equal("- 1 -", gallery.PageLabel.text);
    }
}
