// Stand-in for the Unity engine's WWW: a real HTTP request (GET, or POST with a body) made with
// HttpClient when the object is made. UNITY_WWW_HOSTS ("host=baseUrl,host2=baseUrl2") sends a
// named host to another base URL, so that an address written in a script reaches a stand-in here.
using System;
using System.Collections;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Each object starts its request on a thread-pool task from the constructor. The pending count
    /// rises before that task starts and falls once the response or the error is stored. isDone
    /// turns true last, on a volatile field, so a caller that sees it true also sees text, bytes
    /// and error already set.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static int _pending;
        volatile bool _done;

        public string url { get; private set; }
        public string text { get; private set; } = "";
        public byte[] bytes { get; private set; } = new byte[0];
        public string error { get; private set; }
        public bool isDone { get { return _done; } }

        internal static int Pending { get { return _pending; } }

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            this.url = Redirect(url);
            Interlocked.Increment(ref _pending);
            Task.Run(() => Send(postData, headers));
        }

        static string Redirect(string url)
        {
            var map = Environment.GetEnvironmentVariable("UNITY_WWW_HOSTS");
            if (string.IsNullOrEmpty(map) || !Uri.IsWellFormedUriString(url, UriKind.Absolute)) return url;
            var uri = new Uri(url);
            foreach (var entry in map.Split(',').Select(e => e.Split(new[] { '=' }, 2)).Where(e => e.Length == 2))
                if (entry[0].Trim() == uri.Host)
                    return entry[1].Trim().TrimEnd('/') + uri.PathAndQuery;
            return url;
        }

        async Task Send(byte[] postData, Hashtable headers)
        {
            try
            {
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) request.Content = new ByteArrayContent(postData);
                if (headers != null)
                    foreach (DictionaryEntry h in headers)
                    {
                        var name = h.Key.ToString();
                        if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        {
                            if (request.Content != null) request.Content.Headers.TryAddWithoutValidation(name, h.Value.ToString());
                        }
                        else request.Headers.TryAddWithoutValidation(name, h.Value.ToString());
                    }
                var response = await _client.SendAsync(request);
                bytes = await response.Content.ReadAsByteArrayAsync();
                text = System.Text.Encoding.UTF8.GetString(bytes);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            // Unlike Unity's WWW, this stub logs every finished request, with its error if there
            // is one.
            Debug.Log("[www] " + url + (error == null ? "" : " failed: " + error));
            Interlocked.Decrement(ref _pending);
            _done = true;
        }

        // A texture of the size a PNG's header gives (nothing is drawn, so no pixels are kept).
        public Texture2D texture
        {
            get
            {
                bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                int w = png ? System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)) : 8;
                int h = png ? System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)) : 8;
                return new Texture2D(w, h, TextureFormat.ARGB32, false) { name = url };
            }
        }
    }
}
