using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ArenaPlug : MonoBehaviour {

	public static bool IsLoggedIn;

	public static string MoreGamesLink;
	public static string UserName;
	public static string BaseUrl;
	public static string Cookies;
	public static string FBAccessToken;
	public static string GameKey = "king_web";

	public static void InitMoreGamesButton() {
		#if UNITY_WEBGL
			Application.ExternalCall("initMoreGamesButton");
		#endif
	}

	public static void GetBaseUrl() {
		#if UNITY_WEBGL
			Application.ExternalCall("getBaseUrl");
		#endif
	}

	public static void GetLocale() {
		#if UNITY_WEBGL
			Application.ExternalCall("getLocale");
		#endif
	}

	public static void ArenaLogin() {
		#if UNITY_WEBGL
		Application.ExternalCall("loginToArena");
		#endif
	}

	public static IEnumerator ArenaLogout() {
		string url = ArenaPlug.BaseUrl + "logout";
		WWW www = new WWW(url);
		yield return www;
		IsLoggedIn = false;
	}

	public static void TrackPageView(string page) {
		#if UNITY_WEBGL
		Application.ExternalCall("sendToGA", page);
		#endif
	}

	public static void TrackEvent(string category, string action, string param, string value) {
		#if UNITY_WEBGL
		Application.ExternalCall("sendEventToGA", category, action, param, value);
		#endif
	}

	//Get screen shot.
	public static Texture2D GetScreenshot (int width, int height) {
		var renderTexture = RenderTexture.GetTemporary (width, height, 24);
		Camera.main.targetTexture = renderTexture;
		Camera.main.Render ();
		RenderTexture.active = renderTexture;
		var texture = new Texture2D (width, height, TextureFormat.ARGB32, false);
		texture.ReadPixels (new Rect(0, 0, width, height), 0, 0, false);
		texture.Apply ();
		RenderTexture.active = null;
		Camera.main.targetTexture = null;
		RenderTexture.ReleaseTemporary (renderTexture);
		return texture;
	}

	public static IEnumerator GetUserData() {
		string url = ArenaPlug.BaseUrl + "me";
		WWW www = new WWW(url);
		yield return www;
		if (!String.IsNullOrEmpty(www.error)) yield break;
		SimpleJSON.JSONNode userData = SimpleJSON.JSONNode.Parse(www.text);
		FBAccessToken = userData["social"]["access_token"].Value;
		UserName = userData["nickname"].Value;
		if (FBAccessToken != String.Empty) {
			IsLoggedIn = true;
			url = ArenaPlug.BaseUrl + "my/gamedata/" + GameKey;
			www = new WWW(url);
			yield return www;
			if (!String.IsNullOrEmpty(www.error)) yield break;

			//Get Data
			userData = SimpleJSON.JSONNode.Parse(www.text);

			//Get LevelsCompleted
			int s1Progress = userData["s1progress"].AsInt;
			if (s1Progress > GameController.S1LevelsCompleted)
				GameController.S1LevelsCompleted = s1Progress;

			//Get Achievements data; a missing or short list keeps the local values past its end
			string[] ach = userData["ach"].Value.Split(' ');
			int value;
			for (int i = 0; i < AchievementController.ACount && i < ach.Length; i++)
				if (Int32.TryParse(ach[i], out value)) AchievementController.AProgress[i] = value;
		}
	}

	public static void SaveData(int s1progress)
	{
		#if UNITY_WEBGL
		string jsonString = "{"
			+ " \"s1progress\" : " + s1progress + ","
			+ "\"ach\": " + "\"";
			for (int i = 0; i < AchievementController.ACount; i++)
			{
				jsonString += AchievementController.AProgress[i] + " ";
			}
		jsonString += "\"}";
		Debug.Log(jsonString);
		new WWW(BaseUrl + "my/gamedata/" + GameKey, System.Text.Encoding.UTF8.GetBytes(jsonString));
		#endif
	}

	public static IEnumerator SaveToLeaderboard(int season, int score) {
		string jsonString = "{ \"score\" : " + score + ", \"level\" : " + season + "}";
		byte[] body = System.Text.Encoding.UTF8.GetBytes(jsonString);
		string url = ArenaPlug.BaseUrl + "my/leaderboard/" + GameKey;
		WWW www = new WWW(url, body);
		yield return www;
	}
}
