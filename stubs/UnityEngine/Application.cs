// Stand-in for the Unity engine (application part): scene loading by name, quitting, the page
// calls of a web build, Resources from the game's Resources/ folder, PlayerPrefs kept in a file,
// Screen, Debug, GUI.Button and the small settings classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        // The page that hosts a web build; when none is set the calls are logged.
        public static Action<string, object[]> ExternalCallHandler;
        public static Action<string> OpenURLHandler;

        // The scene loads at the end of the frame, as the engine does.
        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        public static void Quit()
        {
            Debug.Log("[app] quit");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            if (OpenURLHandler != null) OpenURLHandler(url);
            else Debug.Log("[app] open url " + url);
        }

        public static void ExternalCall(string functionName, params object[] args)
        {
            if (ExternalCallHandler != null) ExternalCallHandler(functionName, args);
            else Debug.Log("[page] " + functionName + "(" + string.Join(", ", args) + ")");
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static float dpi { get; private set; }
        /// <summary>
        /// Unity's currentResolution is the display's mode, which in a window can differ from
        /// Screen.width and height; here it always equals them.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

        static Screen() { Set(1920, 1080, 96); }

        internal static void Set(int w, int h, float d) { width = w; height = h; dpi = d; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _placeholders = new Dictionary<string, Object>();

        // The game's Resources/ folder beside the built game, unless UNITY_RESOURCES names another.
        public static string Root
        {
            get { return Environment.GetEnvironmentVariable("UNITY_RESOURCES") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static Object Load(string path, Type type)
        {
            Object prefab;
            if (Engine.prefabs.TryGetValue(path, out prefab) && type.IsInstanceOfType(prefab)) return prefab;
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                var text = ReadText(path);
                if (text != null) return text;
                if (type == typeof(TextAsset)) return null;
            }
            // Missing art is a blank placeholder named after the last part of its path.
            var key = type.Name + ":" + path;
            Object blank;
            // Unity's Resources.Load gives null for an asset it can't find; this stub gives null
            // only for a missing TextAsset, and otherwise hands back a blank object, the same one
            // for each later call with that type and path.
            if (!_placeholders.TryGetValue(key, out blank))
            {
                var name = path.Substring(path.LastIndexOf('/') + 1);
                Engine.assetDepth++;
                try { blank = type == typeof(Object) || type == typeof(GameObject) ? new GameObject(name) : (Object)Activator.CreateInstance(type, true); }
                finally { Engine.assetDepth--; }
                blank.name = name;
                _placeholders[key] = blank;
            }
            return blank;
        }

        static TextAsset ReadText(string path)
        {
            var dir = Path.GetDirectoryName(Path.Combine(Root, path));
            var name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name);
            return file == null ? null : new TextAsset { name = name, text = File.ReadAllText(file) };
        }

        /// <summary>
        /// Does nothing and returns nothing, while Unity's UnloadUnusedAssets frees unreferenced
        /// assets and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }

        internal static void Reset() { _placeholders.Clear(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> _values;

        // The file that keeps the values; UNITY_PLAYERPREFS names it, else playerprefs.json beside the game.
        public static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.json"); }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return _values;
            }
        }

        static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); }

        public static void SetInt(string key, int value) { Set(key, new[] { "i", value.ToString() }); }
        public static void SetFloat(string key, float value) { Set(key, new[] { "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture) }); }
        public static void SetString(string key, string value) { Set(key, new[] { "s", value }); }

        static string Get(string key, string kind)
        {
            JsonElement e;
            if (!Values.TryGetValue(key, out e) || e[0].GetString() != kind) return null;
            return e[1].GetString();
        }

        public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key, float defaultValue = 0f) { var v = Get(key, "f"); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, "s") ?? defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        internal static void Reload() { _values = null; }
    }

    public static class Debug
    {
        // Set to false (or set UNITY_QUIET) to keep the console quiet.
        public static bool ToConsole = Environment.GetEnvironmentVariable("UNITY_QUIET") == null;

        static void Write(string kind, object message)
        {
            if (ToConsole) Console.WriteLine(kind + message);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        /// <summary>
        /// Draws nothing here; in Unity the line shows in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class GUI
    {
        internal static Vector2? pendingClick;
        static Vector2? _click;

        // True when the host's click falls in the rect during OnGUI (top-left origin, as the GUI's).
        public static bool Button(Rect position, string text)
        {
            // Nothing is drawn and the text is ignored; only the click test is kept.
            if (_click == null || !position.Contains(_click.Value)) return false;
            _click = null;
            return true;
        }

        internal static void EndFrame() { _click = pendingClick; pendingClick = null; }

        internal static void Reset() { _click = pendingClick = null; }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Changing vSyncCount has no effect here, since the host sets each frame's length; in
        /// Unity it ties frames to the display's refresh.
        /// </summary>
        public static int vSyncCount = 1;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Environment.MachineName + "-" + Environment.UserName; }
        }
    }
}
