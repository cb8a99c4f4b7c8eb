// Stands in for the web page that hosts the game on the portal: the JavaScript functions the
// scripts reach through Application.ExternalCall, answering back with SendMessage.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Portal
{
    public class WebPage : IDisposable
    {
        /// <summary>One analytics event the game sent to the page.</summary>
        public class AnalyticsEvent
        {
            public string Category;
            public string Action;
            public string Param;
            public string Value;

            public override string ToString()
            {
                return Category + " | " + Action + " | " + Param + " | " + Value;
            }
        }

        static readonly JsonSerializerOptions WriteOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        readonly object _lock = new object();
        readonly List<string> _calls = new List<string>();
        readonly List<string> _pageViews = new List<string>();
        readonly List<AnalyticsEvent> _events = new List<AnalyticsEvent>();
        Action<string, object[]> _handler;
        Action<string, object[]> _previousHandler;
        string _baseUrl;
        string _moreGamesLink;

        public PortalServer Portal { get; private set; }

        /// <summary>The object holding the JSCallback script that answers go to.</summary>
        public string TargetName = "JSCallback";

        /// <summary>The locale "getLocale" answers; from GAME_LOCALE, else "en-US".</summary>
        public string Locale;

        /// <summary>Nickname of the portal user that "loginToArena" signs in; null cancels the login.</summary>
        public string LoginNickname;

        /// <summary>The portal's base URL; defaults to the portal server's.</summary>
        public string BaseUrl
        {
            get { return _baseUrl ?? (Portal != null ? Portal.BaseUrl : ""); }
            set { _baseUrl = value; }
        }

        /// <summary>The more-games link; defaults to BaseUrl + "games".</summary>
        public string MoreGamesLink
        {
            get { return _moreGamesLink ?? BaseUrl + "games"; }
            set { _moreGamesLink = value; }
        }

        public WebPage(PortalServer portal, string loginNickname = null, string locale = null)
        {
            Portal = portal;
            LoginNickname = loginNickname;
            if (string.IsNullOrEmpty(locale))
                locale = Environment.GetEnvironmentVariable("GAME_LOCALE");
            Locale = string.IsNullOrEmpty(locale) ? "en-US" : locale;
        }

        /// <summary>Every call the game made, as "name(arg, ...)".</summary>
        public IList<string> Calls { get { lock (_lock) return _calls.ToArray(); } }

        /// <summary>Pages sent with "sendToGA".</summary>
        public IList<string> PageViews { get { lock (_lock) return _pageViews.ToArray(); } }

        /// <summary>Events sent with "sendEventToGA".</summary>
        public IList<AnalyticsEvent> Events { get { lock (_lock) return _events.ToArray(); } }

        /// <summary>Makes this page answer Application.ExternalCall.</summary>
        public void Install()
        {
            if (_handler != null)
                return;
            _handler = Handle;
            _previousHandler = Application.ExternalCallHandler;
            Application.ExternalCallHandler = _handler;
        }

        public void Uninstall()
        {
            if (_handler == null)
                return;
            if (Application.ExternalCallHandler == _handler)
                Application.ExternalCallHandler = _previousHandler;
            _handler = null;
            _previousHandler = null;
        }

        public void Dispose()
        {
            Uninstall();
        }

        /// <summary>One call from the game, as the page's JavaScript would take it.</summary>
        public void Handle(string functionName, object[] args)
        {
            if (args == null)
                args = new object[0];
            lock (_lock)
                _calls.Add(Describe(functionName, args));

            switch (functionName)
            {
                case "getBaseUrl":
                    SendBaseUrl();
                    break;
                case "getLocale":
                    SendLocale();
                    break;
                case "initMoreGamesButton":
                    SendMoreGamesLink();
                    break;
                case "loginToArena":
                    Login();
                    break;
                case "sendToGA":
                    {
                        string page = Arg(args, 0);
                        lock (_lock)
                            _pageViews.Add(page);
                        Debug.Log("Page: analytics page view " + page);
                        break;
                    }
                case "sendEventToGA":
                    {
                        AnalyticsEvent e = new AnalyticsEvent
                        {
                            Category = Arg(args, 0),
                            Action = Arg(args, 1),
                            Param = Arg(args, 2),
                            Value = Arg(args, 3)
                        };
                        lock (_lock)
                            _events.Add(e);
                        Debug.Log("Page: analytics event " + e);
                        break;
                    }
                default:
                    Debug.LogWarning("Page: no JavaScript function for " + Describe(functionName, args));
                    break;
            }
        }

        // ---- answers (also usable by the host, as a page that pushes them on load) ----

        public void SendBaseUrl()
        {
            Answer("CallbackFromBaseUrlJS", BaseUrl);
        }

        public void SendLocale()
        {
            Answer("CallbackFromLocaleJS", Locale);
        }

        public void SendMoreGamesLink()
        {
            Answer("CallbackFromMoreGamesButtonJS", MoreGamesLink);
        }

        /// <summary>Signs LoginNickname in on the portal, then calls CallbackFromLoginJS.</summary>
        public void Login()
        {
            if (string.IsNullOrEmpty(LoginNickname) || Portal == null)
            {
                Debug.Log("Page: login window closed without signing in");
                return;
            }
            try
            {
                Portal.SignIn(LoginNickname);
            }
            catch (ArgumentException e)
            {
                Debug.LogError("Page: login failed: " + e.Message);
                return;
            }
            Answer("CallbackFromLoginJS", LoginNickname);
        }

        void Answer(string method, string data)
        {
            string json = new JsonObject { ["data"] = data }.ToJsonString(WriteOptions);
            GameObject target = GameObject.Find(TargetName);
            if (target == null)
            {
                Debug.LogWarning("Page: no object named " + TargetName + " for " + method + " " + json);
                return;
            }
            target.SendMessage(method, json);
        }

        static string Arg(object[] args, int i)
        {
            return i < args.Length && args[i] != null ? args[i].ToString() : "";
        }

        static string Describe(string functionName, object[] args)
        {
            StringBuilder sb = new StringBuilder(functionName).Append('(');
            for (int i = 0; i < args.Length; i++)
            {
                if (i > 0)
                    sb.Append(", ");
                sb.Append(args[i] is string ? JsonSerializer.Serialize((string)args[i], WriteOptions) : Convert.ToString(args[i]));
            }
            return sb.Append(')').ToString();
        }
    }
}
