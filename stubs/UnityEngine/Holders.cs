// Stand-in for the Unity engine (components with no rendering or sound): each keeps what it is
// given so that scripts and hosts can read it back.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public float speed = 1f;

        public void SetBool(string name, bool value) { _values[name] = value; }
        public void SetInteger(string name, int value) { _values[name] = value; }
        public void SetFloat(string name, float value) { _values[name] = value; }
        public bool GetBool(string name) { object v; return _values.TryGetValue(name, out v) && (bool)v; }
        public int GetInteger(string name) { object v; return _values.TryGetValue(name, out v) ? (int)v : 0; }
        public float GetFloat(string name) { object v; return _values.TryGetValue(name, out v) ? (float)v : 0f; }
    }

    public class AudioClip : Object
    {
        internal AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying turns true whenever a clip is set and stays true until Stop, since nothing
        /// here plays the clip out; in Unity it goes false by itself once a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public enum TextureFormat { ARGB32, RGBA32, RGB24 }

    public class Texture2D : Texture
    {
        internal Texture2D() { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Both bodies are empty, so the texture's pixels never change; Unity's ReadPixels copies
        /// pixels from the active render target and Apply uploads the changes.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return new RenderTexture { width = width, height = height };
        }

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public class Sprite : Object
    {
        internal Sprite() { }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material _material;

        // Each renderer gets its own copy of the material, as .material does.
        public Material material
        {
            get { return _material ?? (_material = new Material { name = name }); }
            set { _material = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class TrailRenderer : Renderer
    {
        public bool autodestruct;
        public float startWidth, endWidth, time;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying = true;

        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<System.Action> _listeners = new List<System.Action>();

        public void AddListener(System.Action call) { _listeners.Add(call); }
        public void RemoveListener(System.Action call) { _listeners.Remove(call); }
        public void Invoke() { foreach (var l in _listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.UI
{
    // Named by `using` lines only; the game draws its UI with NGUI.
    internal static class Namespace { }
}

namespace UnityEngine.SceneManagement
{
    // Named by `using` lines only; the game loads scenes with Application.LoadLevel.
    internal static class Namespace { }
}
