// Stands in for the games portal's web server (accounts, saved game data, leaderboards) and for
// the part of Facebook's Graph API the scripts call. A small in-memory HTTP server on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Portal
{
    public class PortalServer : IDisposable
    {
        /// <summary>The variable the engine's WWW stand-in reads to send a named host elsewhere.</summary>
        public const string HostsVariable = "UNITY_WWW_HOSTS";
        public const string GraphHost = "graph.facebook.com";

        class User
        {
            public string Nickname;
            public string FacebookId;
            public string AccessToken;
            public string AccountId;
            public List<string> Friends = new List<string>();
            // game key -> raw JSON body last posted
            public Dictionary<string, string> GameData = new Dictionary<string, string>();
            // "gameKey/season" -> best score
            public Dictionary<string, int> Scores = new Dictionary<string, int>();
        }

        static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        readonly object _lock = new object();
        readonly List<User> _users = new List<User>();
        User _signedIn;
        int _nextAccountId = 1001;

        HttpListener _listener;

        public int Port { get; private set; }

        /// <summary>Like "http://127.0.0.1:PORT/"; the routes are relative to it.</summary>
        public string BaseUrl { get; private set; }

        public bool IsListening { get { return _listener != null && _listener.IsListening; } }

        /// <summary>Real milliseconds each answer waits, as over a slow network.</summary>
        public int ReplyDelay;

        /// <summary>Picks a free port on 127.0.0.1 (or uses the one given); Start() begins serving.</summary>
        public PortalServer(int port = 0)
        {
            Port = port > 0 ? port : FindFreePort();
            BaseUrl = "http://127.0.0.1:" + Port + "/";
        }

        static int FindFreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Start()
        {
            if (_listener != null)
                return;
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            _listener.BeginGetContext(OnContext, _listener);
            Debug.Log("Portal: serving at " + BaseUrl);
        }

        public void Stop()
        {
            HttpListener listener = _listener;
            _listener = null;
            if (listener == null)
                return;
            listener.Close();
            Debug.Log("Portal: stopped");
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Points graph.facebook.com at this server through UNITY_WWW_HOSTS, keeping any other
        /// host already listed there.
        /// </summary>
        public void RouteGraphApiHere()
        {
            string current = Environment.GetEnvironmentVariable(HostsVariable) ?? "";
            List<string> entries = new List<string>();
            foreach (string entry in current.Split(','))
            {
                string e = entry.Trim();
                if (e.Length > 0 && !e.StartsWith(GraphHost + "=", StringComparison.OrdinalIgnoreCase))
                    entries.Add(e);
            }
            entries.Add(GraphHost + "=" + BaseUrl);
            Environment.SetEnvironmentVariable(HostsVariable, string.Join(",", entries));
        }

        // ---- host-facing state ----

        /// <summary>Adds a user and returns the portal's account id for it.</summary>
        public string AddUser(string nickname, string facebookId, string accessToken, params string[] friendFacebookIds)
        {
            if (string.IsNullOrEmpty(nickname) || string.IsNullOrEmpty(facebookId) || string.IsNullOrEmpty(accessToken))
                throw new ArgumentException("nickname, facebook id and access token are required");
            lock (_lock)
            {
                foreach (User u in _users)
                {
                    if (u.Nickname == nickname || u.FacebookId == facebookId || u.AccessToken == accessToken)
                        throw new ArgumentException("A user with this nickname, facebook id or token exists: " + nickname);
                }
                User user = new User
                {
                    Nickname = nickname,
                    FacebookId = facebookId,
                    AccessToken = accessToken,
                    AccountId = (_nextAccountId++).ToString()
                };
                if (friendFacebookIds != null)
                {
                    foreach (string f in friendFacebookIds)
                    {
                        if (!string.IsNullOrEmpty(f) && f != facebookId && !user.Friends.Contains(f))
                            user.Friends.Add(f);
                    }
                }
                _users.Add(user);
                return user.AccountId;
            }
        }

        public void SignIn(string nickname)
        {
            lock (_lock)
                _signedIn = Need(nickname);
            Debug.Log("Portal: signed in " + nickname);
        }

        public void SignOut()
        {
            lock (_lock)
                _signedIn = null;
        }

        /// <summary>The signed-in user's nickname, or null.</summary>
        public string SignedInNickname
        {
            get
            {
                lock (_lock)
                    return _signedIn != null ? _signedIn.Nickname : null;
            }
        }

        /// <summary>Sets a user's score for a game and season as it is (not only when better).</summary>
        public void SetScore(string nickname, string gameKey, int season, int score)
        {
            lock (_lock)
                Need(nickname).Scores[ScoreKey(gameKey, season)] = score;
        }

        /// <summary>A user's stored score for a game and season, or null.</summary>
        public int? GetScore(string nickname, string gameKey, int season)
        {
            lock (_lock)
            {
                int score;
                if (Need(nickname).Scores.TryGetValue(ScoreKey(gameKey, season), out score))
                    return score;
                return null;
            }
        }

        /// <summary>The JSON a user last stored for a game, or null.</summary>
        public string GetGameData(string nickname, string gameKey)
        {
            lock (_lock)
            {
                string json;
                return Need(nickname).GameData.TryGetValue(gameKey, out json) ? json : null;
            }
        }

        public void SetGameData(string nickname, string gameKey, string json)
        {
            lock (_lock)
                Need(nickname).GameData[gameKey] = json;
        }

        public string AvatarUrl(string facebookId)
        {
            return BaseUrl + "avatar/" + Uri.EscapeDataString(facebookId) + ".png";
        }

        User Need(string nickname)
        {
            foreach (User u in _users)
            {
                if (u.Nickname == nickname)
                    return u;
            }
            throw new ArgumentException("No such portal user: " + nickname);
        }

        User FindBy(Func<User, bool> match)
        {
            foreach (User u in _users)
            {
                if (match(u))
                    return u;
            }
            return null;
        }

        static string ScoreKey(string gameKey, int season)
        {
            return gameKey + "/" + season;
        }

        // ---- serving ----

        void OnContext(IAsyncResult ar)
        {
            HttpListener listener = (HttpListener)ar.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(ar);
            }
            catch (Exception)
            {
                return; // closed
            }
            try
            {
                listener.BeginGetContext(OnContext, listener);
            }
            catch (Exception)
            {
                // closed while this request came in; still answer it
            }
            Serve(context);
        }

        class Reply
        {
            public int Status = 200;
            public string ContentType = "application/json; charset=utf-8";
            public byte[] Body;

            public static Reply Json(JsonNode node, int status = 200)
            {
                string text = node != null ? node.ToJsonString(WriteOptions) : "null";
                return new Reply { Status = status, Body = Encoding.UTF8.GetBytes(text) };
            }

            public static Reply RawJson(string text)
            {
                return new Reply { Body = Encoding.UTF8.GetBytes(text) };
            }

            public static Reply Error(int status, string message)
            {
                return Json(new JsonObject { ["error"] = message }, status);
            }
        }

        void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/');
            Reply reply;
            try
            {
                string body = "";
                if (request.HasEntityBody)
                {
                    using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                }
                System.Threading.Thread.Sleep(ReplyDelay);
                reply = Route(request.HttpMethod, path, request, body);
            }
            catch (Exception e)
            {
                reply = Reply.Error(500, e.Message);
            }

            try
            {
                HttpListenerResponse response = context.Response;
                response.StatusCode = reply.Status;
                response.ContentType = reply.ContentType;
                response.ContentLength64 = reply.Body.Length;
                response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                response.Close();
            }
            catch (Exception)
            {
                // the client went away
            }
            Debug.Log("Portal: " + request.HttpMethod + " " + request.RawUrl + " -> " + reply.Status
                + " (" + reply.Body.Length + " bytes)");
        }

        Reply Route(string method, string path, HttpListenerRequest request, string body)
        {
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            bool get = method == "GET";
            bool post = method == "POST";

            if (get && path == "me")
                return Me();
            if (get && path == "logout")
            {
                SignOut();
                return Reply.Json(new JsonObject());
            }
            if (parts.Length == 3 && parts[0] == "my" && parts[1] == "gamedata")
            {
                if (get)
                    return ReadGameData(parts[2]);
                if (post)
                    return WriteGameData(parts[2], body);
            }
            if (post && parts.Length == 3 && parts[0] == "my" && parts[1] == "leaderboard")
                return PostScore(parts[2], body);
            if (get && parts.Length == 4 && parts[0] == "my" && parts[1] == "leaderboard" && parts[2].StartsWith("["))
                return Leaderboard(parts[2], parts[3], request.QueryString["level"], request.QueryString["range"]);
            if (get && parts.Length == 4 && parts[0] == "external_accounts" && parts[1] == "facebook" && parts[3] == "map")
                return MapFacebookIds(parts[2]);
            // Only the v2.1 path of /me is answered. Graph API also serves other versions and the
            // unversioned path, which here fall through to the 404 reply.
            if (get && parts.Length == 2 && parts[0] == "v2.1" && parts[1] == "me")
                return GraphMe(request.QueryString["access_token"]);
            if (get && parts.Length == 2 && parts[0] == "avatar" && parts[1].EndsWith(".png"))
                return Avatar(parts[1].Substring(0, parts[1].Length - 4));
            return Reply.Error(404, "no route for " + method + " /" + path);
        }

        Reply Me()
        {
            lock (_lock)
            {
                if (_signedIn == null)
                    return Reply.Json(new JsonObject());
                return Reply.Json(new JsonObject
                {
                    ["nickname"] = _signedIn.Nickname,
                    ["account_id"] = _signedIn.AccountId,
                    ["social"] = new JsonObject { ["access_token"] = _signedIn.AccessToken }
                });
            }
        }

        Reply ReadGameData(string gameKey)
        {
            lock (_lock)
            {
                string json;
                if (_signedIn == null || !_signedIn.GameData.TryGetValue(gameKey, out json))
                    return Reply.Json(new JsonObject());
                return Reply.RawJson(json);
            }
        }

        Reply WriteGameData(string gameKey, string body)
        {
            if (ParseBody(body) == null)
                return Reply.Error(400, "body is not JSON");
            lock (_lock)
            {
                if (_signedIn == null)
                    return Reply.Error(401, "not signed in");
                _signedIn.GameData[gameKey] = body;
            }
            return Reply.Json(new JsonObject());
        }

        Reply PostScore(string gameKey, string body)
        {
            JsonNode node = ParseBody(body);
            int score, season;
            if (node == null || !ReadInt(node["score"], out score) || !ReadInt(node["level"], out season))
                return Reply.Error(400, "expected {\"score\": n, \"level\": season}");
            lock (_lock)
            {
                if (_signedIn == null)
                    return Reply.Error(401, "not signed in");
                string key = ScoreKey(gameKey, season);
                int best;
                bool had = _signedIn.Scores.TryGetValue(key, out best);
                if (!had || score > best)
                    _signedIn.Scores[key] = score;
                return Reply.Json(new JsonObject
                {
                    ["score"] = _signedIn.Scores[key],
                    ["level"] = season
                });
            }
        }

        // ids: "[a,b,...]" of account ids; the signed-in user is always added.
        Reply Leaderboard(string ids, string gameKey, string level, string range)
        {
            int season, limit;
            if (!int.TryParse(level, out season))
                return Reply.Error(400, "level must be a number");
            if (!int.TryParse(range, out limit) || limit <= 0)
                limit = int.MaxValue;
            string key = ScoreKey(gameKey, season);

            lock (_lock)
            {
                if (_signedIn == null)
                    return Reply.Error(401, "not signed in");
                List<User> listed = new List<User> { _signedIn };
                foreach (string id in ids.Trim('[', ']').Split(','))
                {
                    string accountId = id.Trim().Trim('"');
                    User u = FindBy(x => x.AccountId == accountId);
                    if (u != null && !listed.Contains(u))
                        listed.Add(u);
                }

                List<KeyValuePair<User, int>> rows = new List<KeyValuePair<User, int>>();
                foreach (User u in listed)
                {
                    int score;
                    if (u.Scores.TryGetValue(key, out score))
                        rows.Add(new KeyValuePair<User, int>(u, score));
                }
                // Best first; equal scores in account order so the answer is stable.
                rows.Sort((a, b) => a.Value != b.Value
                    ? b.Value.CompareTo(a.Value)
                    : string.CompareOrdinal(a.Key.AccountId, b.Key.AccountId));

                JsonArray result = new JsonArray();
                for (int i = 0; i < rows.Count && i < limit; i++)
                {
                    result.Add(new JsonObject
                    {
                        ["account_id"] = rows[i].Key.AccountId,
                        ["position"] = i + 1,
                        ["score"] = rows[i].Value
                    });
                }
                return Reply.Json(result);
            }
        }

        Reply MapFacebookIds(string ids)
        {
            JsonArray result = new JsonArray();
            List<string> seen = new List<string>();
            lock (_lock)
            {
                foreach (string raw in ids.Split(','))
                {
                    string id = raw.Trim();
                    if (id.Length == 0 || seen.Contains(id))
                        continue;
                    seen.Add(id);
                    User u = FindBy(x => x.FacebookId == id);
                    if (u != null)
                        result.Add(new JsonObject { ["account_id"] = u.AccountId, ["external_id"] = u.FacebookId });
                }
            }
            return Reply.Json(result);
        }

        // Graph API /me with the fields the scripts ask for: id, picture, friends with id and picture.
        Reply GraphMe(string token)
        {
            lock (_lock)
            {
                // The token is read only from the access_token query parameter, and any fields
                // parameter is ignored. Every known token gets the same shape of answer: id,
                // picture and the full friends list. Graph API, by contrast, returns only the
                // fields asked for, and id and name when none are.
                User user = string.IsNullOrEmpty(token) ? null : FindBy(x => x.AccessToken == token);
                // Graph API's error object also carries a type (OAuthException) and a trace id;
                // this stub sends only the message and code 190.
                if (user == null)
                    return Reply.Json(new JsonObject { ["error"] = new JsonObject { ["message"] = "Invalid OAuth access token.", ["code"] = 190 } }, 400);
                JsonArray friends = new JsonArray();
                // Every id in the user's Friends list is returned, whether or not it belongs to a
                // portal user. From v2.0 on, Graph API lists only friends who have also granted
                // the app access.
                foreach (string friendId in user.Friends)
                    friends.Add(GraphPerson(friendId));
                JsonObject me = GraphPerson(user.FacebookId);
                me["friends"] = new JsonObject { ["data"] = friends };
                return Reply.Json(me);
            }
        }

        JsonObject GraphPerson(string facebookId)
        {
            // Graph API's picture data also has is_silhouette. Here only url is set, and it points
            // to this server's avatar route rather than to a per-person picture.
            return new JsonObject
            {
                ["id"] = facebookId,
                ["picture"] = new JsonObject { ["data"] = new JsonObject { ["url"] = AvatarUrl(facebookId) } }
            };
        }

        Reply Avatar(string facebookId)
        {
            if (facebookId.Length == 0)
                return Reply.Error(404, "no such picture");
            // Every non-empty id gets the same picture, even one no user has, whereas Graph API
            // pictures differ per person.
            return new Reply { ContentType = "image/png", Body = AvatarPng };
        }

        static JsonNode ParseBody(string body)
        {
            try
            {
                return JsonNode.Parse(body);
            }
            catch (Exception)
            {
                return null;
            }
        }

        static bool ReadInt(JsonNode node, out int value)
        {
            value = 0;
            JsonValue v = node as JsonValue;
            if (v == null)
                return false;
            if (v.TryGetValue(out value))
                return true;
            double d;
            if (v.TryGetValue(out d))
            {
                value = (int)d;
                return true;
            }
            string s;
            return v.TryGetValue(out s) && int.TryParse(s, out value);
        }

        // A 16x16 grey PNG picture, served for every avatar.
        static readonly byte[] AvatarPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAIAAACQkWg2AAAAFElEQVR42mNoIBEwjGoY1TB8NQAAJYSAELxv8c8AAAAASUVORK5CYII=");
    }
}
