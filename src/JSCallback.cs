/*
 * Receives string replies from the page script. A login reply starts loading the Arena user data,
 * and the other callbacks read the "data" field of a JSON reply into ArenaPlug or the language
 * setting.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.SceneManagement;

public class JSCallback : MonoBehaviour {

	// Message callbacks

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
	}

	//Login
	public void CallbackFromLoginJS(string inp)
	{
		if (inp != null) {
			StartCoroutine(ArenaPlug.GetUserData());
		}
	}

	//More Games Button
	public void CallbackFromMoreGamesButtonJS(string inp)
	{
		JSONNode node = JSONNode.Parse(inp);
		ArenaPlug.MoreGamesLink = node["data"].Value;
	}
	//Base URL
	public void CallbackFromBaseUrlJS(string inp)
	{
		JSONNode node = JSONNode.Parse(inp);
		ArenaPlug.BaseUrl = node["data"].Value;
	}
	//Get Locale
	public void CallbackFromLocaleJS(string inp)
	{
		JSONNode node = JSONNode.Parse(inp);
		// Any locale other than the two listed falls back to 0, and the result replaces the
		// language loaded from saves.
		switch (node["data"].Value)
		{
			case "ru-RU":
				GameController.OptLangId = 1;
				break;
			case "uk-UA":
				GameController.OptLangId = 2;
				break;
			default:
				GameController.OptLangId = 0;
				break;
		}
	}
}
