// Stand-in for the Unity engine (frame loop): the host (the example or a test) drives frames,
// scenes, input and app pauses through Engine; coroutines, Invoke, Time and the yield
// instructions run here, in the order the engine runs them within a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int yieldFrame, yieldPhase;
        internal bool done;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Engine
    {
        internal static int assetDepth, deferDepth;
        const int PhasePhysics = 1, PhaseUpdate = 2, PhaseEnd = 3, PhaseOutside = 0;
        static int _phase;

        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Action>> _invokes = new List<KeyValuePair<float, Action>>();
        static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> _posted = new List<Action>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<GameObject> _visible = new HashSet<GameObject>();
        static List<GameObject> _mouseTargets = new List<GameObject>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static string pendingScene;

        // Exceptions thrown by scripts; the engine logs them and goes on, as Unity does.
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested { get; internal set; }

        // Destroys every object (with their OnDisable and OnDestroy), forgets every scene, prefab
        // and timer, and reloads PlayerPrefs from their file.
        public static void Reset()
        {
            foreach (var go in Live()) if (go.transform.parent == null) DestroyNow(go);
            _objects.Clear(); _coroutines.Clear(); _invokes.Clear(); _destroys.Clear(); _posted.Clear();
            _scenes.Clear(); prefabs.Clear(); _visible.Clear(); _mouseTargets.Clear(); Errors.Clear();
            pendingScene = null; QuitRequested = false; assetDepth = deferDepth = 0;
            Time.time = Time.unscaledTime = Time.timeSinceLevelLoad = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1f; Time.frameCount = 0;
            Application.loadedLevelName = ""; Application.ExternalCallHandler = null; Application.OpenURLHandler = null;
            AudioListener.volume = 1f;
            Input.Reset(); Screen.Set(1920, 1080, 96); Physics2D.Reset(); Resources.Reset(); PlayerPrefs.Reload(); GUI.Reset();
        }

        public static void RegisterScene(string name, Action build) { _scenes[name] = build; }

        // Builds an asset (a prefab) that Resources.Load returns for the path and Instantiate copies.
        public static GameObject Prefab(string path, Action<GameObject> build)
        {
            GameObject go;
            assetDepth++;
            try
            {
                go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                build(go);
            }
            finally { assetDepth--; }
            prefabs[path] = go;
            return go;
        }

        // Runs a builder with the messages held back until its objects are wired, as a scene loads.
        public static void Build(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { deferDepth--; }
            if (deferDepth == 0) foreach (var go in Live()) if (go.transform.parent == null) SyncTree(go);
        }

        public static void LoadScene(string name)
        {
            Action build;
            if (!_scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder was registered for it.");
                return;
            }
            foreach (var go in Live()) if (go.transform.parent == null && !go.kept) DestroyNow(go);
            Application.loadedLevelName = name;
            Time.timeSinceLevelLoad = 0;
            Debug.Log("[scene] " + name);
            Build(build);
        }

        public static void Post(Action action) { _posted.Add(action); }

        public static void Step(float seconds = 1f / 30f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            // Unity caps deltaTime at Time.maximumDeltaTime; here there is no cap, so Step(1f)
            // gives every script a deltaTime of a whole second times timeScale.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += seconds;
            Time.timeSinceLevelLoad += Time.deltaTime;
            Input.BeginFrame();

            var posted = _posted.ToList();
            _posted.Clear();
            foreach (var a in posted) Guard(a);

            foreach (var mb in Behaviours())
                if (mb.enabled && mb.enabledNotified && !mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }

            _phase = PhasePhysics;
            // Unity runs FixedUpdate and the physics step in fixedDeltaTime steps, zero or more
            // times a frame. This stub steps 2D physics once per frame by the whole deltaTime,
            // never reads fixedDeltaTime and sends no FixedUpdate. WaitForFixedUpdate likewise
            // resumes at most once a frame, in this phase.
            Physics2D.Simulate(Time.deltaTime);
            RunCoroutines();
            MouseEvents();

            _phase = PhaseUpdate;
            SendAll("Update");
            RunCoroutines();
            foreach (var inv in _invokes.Where(i => i.Key <= Time.time).ToList())
            {
                _invokes.Remove(inv);
                Guard(inv.Value);
            }
            SendAll("LateUpdate");
            Visibility();
            SendAll("OnGUI");
            GUI.EndFrame();

            _phase = PhaseEnd;
            RunCoroutines();
            _phase = PhaseOutside;

            foreach (var d in _destroys.Where(d => d.Value <= Time.time).ToList())
            {
                _destroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        public static void Run(float seconds, float step = 1f / 30f)
        {
            for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += step) Step(step);
        }

        // Steps frames until the condition holds; false when it did not within the time given.
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f, float step = 1f / 30f)
        {
            var start = DateTime.UtcNow;
            for (float t = 0; t < maxSeconds && !QuitRequested; t += step)
            {
                if (condition()) return true;
                Step(step);
                if (WWW.Pending > 0) System.Threading.Thread.Sleep(1);
                if ((DateTime.UtcNow - start).TotalSeconds > 60) break;
            }
            return condition();
        }

        // A click as NGUI delivers it: OnPress(true), OnPress(false), OnClick.
        public static void Click(GameObject go)
        {
            go.SendMessage("OnPress", true);
            go.SendMessage("OnPress", false);
            go.SendMessage("OnClick");
        }

        public static void MouseMove(Vector2 screen) { Input.mousePosition = screen; }
        public static void MouseDown(Vector2 screen) { Input.mousePosition = screen; Input.pendingDown = true; }
        public static void MouseUp() { Input.pendingUp = true; }
        public static void KeyDown(KeyCode key) { Input.pendingKeyDown.Add(key); }
        public static void KeyUp(KeyCode key) { Input.pendingKeyUp.Add(key); }
        // Down in the next frame, up in the one after.
        public static void PressKey(KeyCode key) { KeyDown(key); KeyUp(key); }
        public static void GuiClick(Vector2 guiPoint) { GUI.pendingClick = guiPoint; }
        public static void SetScreen(int width, int height, float dpi = 96f) { Screen.Set(width, height, dpi); }

        // The app goes to the background (true) or comes back (false).
        public static void PauseApp(bool paused)
        {
            foreach (var mb in Behaviours())
                if (mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationPause", paused);
        }

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static List<GameObject> Live() { return _objects.Where(g => !g.destroyed).ToList(); }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in _objects.ToList())
                if (!go.destroyed) list.AddRange(go.components.OfType<MonoBehaviour>());
            return list;
        }

        static void SendAll(string message)
        {
            foreach (var mb in Behaviours())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message, null);
        }

        // Brings the messages of one script in line with its object's state.
        internal static void Sync(MonoBehaviour mb)
        {
            if (mb == null || deferDepth > 0 || mb.gameObject.isAsset) return;
            bool active = !mb.destroyed && mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            bool on = active && mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed;
            if (on && !mb.enabledNotified)
            {
                mb.enabledNotified = true;
                Call(mb, "OnEnable", null);
            }
            else if (!on && mb.enabledNotified)
            {
                mb.enabledNotified = false;
                Call(mb, "OnDisable", null);
            }
            if (!mb.gameObject.activeInHierarchy) StopCoroutines(mb, null);
        }

        internal static void SyncTree(GameObject go)
        {
            if (deferDepth > 0 || go.isAsset) return;
            foreach (var c in go.components.ToList()) Sync(c as MonoBehaviour);
            foreach (var child in go.transform.children.ToList()) SyncTree(child.gameObject);
        }

        internal static void QueueDestroy(Object obj, float time) { _destroys.Add(new KeyValuePair<Object, float>(obj, time)); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                DisableTree(go);
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) DestroyComponent(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                _objects.Remove(go);
                return;
            }
            var comp = obj as Component;
            if (comp != null && !(comp is Transform))
            {
                DestroyComponent(comp);
                comp.gameObject.components.Remove(comp);
            }
            else if (comp == null) obj.destroyed = true;
        }

        // The whole tree hears OnDisable before any of it is taken apart, so a script may still look at its neighbours.
        static void DisableTree(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb.enabledNotified) { mb.enabledNotified = false; Call(mb, "OnDisable", null); }
            foreach (var child in go.transform.children.ToList()) DisableTree(child.gameObject);
        }

        static void DestroyComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.enabledNotified) { mb.enabledNotified = false; Call(mb, "OnDisable", null); }
                if (mb.awoken) Call(mb, "OnDestroy", null);
                StopCoroutines(mb, null);
            }
            c.destroyed = true;
        }

        // Calls a message on one script, found by name whatever its visibility.
        internal static void Call(MonoBehaviour mb, string name, object arg)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg };
            if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) args[0] = Activator.CreateInstance(ps[0].ParameterType);
            try
            {
                var result = m.Invoke(mb, args);
                var routine = result as IEnumerator;
                if (routine != null && mb.gameObject.activeInHierarchy) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static MethodInfo Method(Type type, string name)
        {
            var key = type.FullName + ":" + name;
            MethodInfo m;
            if (_methods.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            _methods[key] = m;
            return m;
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            _coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var c in _coroutines)
                if (c.owner == (Object)owner && (name == null || c.stack.Any(e => e.GetType().Name.Contains("<" + name + ">"))))
                    c.done = true;
        }

        internal static void Invoke(MonoBehaviour mb, string name, float delay)
        {
            _invokes.Add(new KeyValuePair<float, Action>(Time.time + delay, () => { if (mb) Call(mb, name, null); }));
        }

        static void Advance(Coroutine c)
        {
            while (!c.done && c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); c.done = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                var y = top.Current;
                var nested = y as IEnumerator;
                if (nested != null)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = y;
                c.yieldFrame = Time.frameCount;
                c.yieldPhase = _phase;
                var w = y as WaitForSeconds;
                if (w != null) c.resumeAt = Time.time + w.seconds;
                return;
            }
            c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            bool later = Time.frameCount > c.yieldFrame;
            if (c.wait is WaitForEndOfFrame) return _phase == PhaseEnd && (later || c.yieldPhase != PhaseEnd);
            if (c.wait is WaitForFixedUpdate) return _phase == PhasePhysics && (later || c.yieldPhase == PhaseOutside);
            if (_phase != PhaseUpdate) return false;
            var w = c.wait as WaitForSeconds;
            if (w != null) return later && Time.time >= c.resumeAt - 1e-5f;
            var other = c.wait as Coroutine;
            if (other != null) return other.done;
            var www = c.wait as WWW;
            if (www != null) return www.isDone;
            return later;
        }

        static void RunCoroutines()
        {
            foreach (var c in _coroutines.ToList())
            {
                if (!c.done && (!c.owner || !c.owner.gameObject.activeInHierarchy)) c.done = true;
                if (!c.done && Ready(c)) Advance(c);
            }
            _coroutines.RemoveAll(c => c.done);
        }

        static void MouseEvents()
        {
            var cam = Camera.main;
            if (Input.GetMouseButtonDown(0) && cam != null)
            {
                // Every object with a 2D collider under the point hears OnMouseDown, not only the
                // nearest one under the mouse as in Unity.
                _mouseTargets = Physics2D.OverlapPointAll(cam.ScreenToWorldPoint(Input.mousePosition))
                    .Select(c => c.gameObject).Distinct().ToList();
                foreach (var go in _mouseTargets) go.SendMessage("OnMouseDown");
            }
            if (Input.GetMouseButtonUp(0))
            {
                foreach (var go in _mouseTargets) if (go) go.SendMessage("OnMouseUp");
                _mouseTargets.Clear();
            }
        }

        // OnBecameVisible goes once to an object with a renderer when it first lies in the main camera's view.
        static void Visibility()
        {
            var cam = Camera.main;
            if (cam == null) return;
            foreach (var go in Live())
            {
                if (_visible.Contains(go) || !go.activeInHierarchy || go.GetComponent<Renderer>() == null) continue;
                // The test uses only the transform's position, not the renderer's bounds, and only
                // the main camera. No OnBecameInvisible is ever sent, and an object stays in the
                // seen set until Reset. Unity sends OnBecameInvisible when no camera sees the
                // renderer any more, and OnBecameVisible again when one does.
                var v = cam.WorldToViewportPoint(go.transform.position);
                if (v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1) continue;
                _visible.Add(go);
                go.SendMessage("OnBecameVisible");
            }
        }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

    public static class Input
    {
        static bool _held, _down, _up;
        internal static bool pendingDown, pendingUp;
        static readonly HashSet<KeyCode> _keysHeld = new HashSet<KeyCode>(), _keysDown = new HashSet<KeyCode>(), _keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pendingKeyDown = new HashSet<KeyCode>(), pendingKeyUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only the left button (0) is tracked; Unity also reports buttons 1 and 2, which here
        /// always read false.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && _held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
        public static bool GetKeyDown(KeyCode key) { return _keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return _keysUp.Contains(key); }

        // A press and a release queued together land in two frames, the press first.
        internal static void BeginFrame()
        {
            _down = _up = false;
            if (pendingDown) { _down = _held = true; pendingDown = false; }
            else if (pendingUp) { _up = true; _held = false; pendingUp = false; }
            _keysDown.Clear(); _keysUp.Clear();
            foreach (var k in pendingKeyDown) { _keysDown.Add(k); _keysHeld.Add(k); }
            foreach (var k in pendingKeyUp.Where(k => !pendingKeyDown.Contains(k)).ToList())
            {
                _keysUp.Add(k); _keysHeld.Remove(k); pendingKeyUp.Remove(k);
            }
            pendingKeyDown.Clear();
        }

        internal static void Reset()
        {
            _held = _down = _up = pendingDown = pendingUp = false;
            _keysHeld.Clear(); _keysDown.Clear(); _keysUp.Clear(); pendingKeyDown.Clear(); pendingKeyUp.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
