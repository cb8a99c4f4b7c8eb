/*
 * Shows the friends leaderboard for the selected season once the user is logged in. On enable it
 * uploads both survival highscores and chooses between the login panel and the leaderboard panel.
 * Update switches panels after login and, each time the season scroller's selection changes,
 * restarts a fetch chain. GetUserData reads the user's and friends' ids and pictures from the
 * Facebook Graph API. GetLeaderboard then maps those ids to Arena accounts, requests the season's
 * board and rebuilds the rows. These coroutines share the id maps, the picture maps and _fetch, so
 * only one chain is meant to run at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class LeaderboardMain : MonoBehaviour
{
    public GameObject Element;

    public Transform ElementsContainer;
    public GameObject LeaderBoard;
    public GameObject LoginBoard;

    /// <summary>
    /// Holds the clones made for rows 1 and up. The template Element is never in this list, so it
    /// is reused rather than destroyed.
    /// </summary>
    private List<GameObject> _leaderboardElements = new List<GameObject>();

    public SeasonSelectScroll Sss;
    /// <summary>
    /// This is reset to 0 on enable, and the scroller clamps seasons to 1 or more. So the first
    /// Update after login sees a change and starts a fetch.
    /// </summary>
    private int _currentSeason;

    /// <summary>
    /// Holds the row count from the last leaderboard response, starting at 1.
    /// LeaderboardElementsScroll reads it to limit dragging.
    /// </summary>
    public int LeaderboardSize = 1;

    private string _userId;
    private string _userImageUrl;

    private List<string> _friendsId = new List<string>();
    private List<string> _friendsImageUrls = new List<string>();

    /// <summary>
    /// Maps an Arena account id to a Facebook id. GetLeaderboard fills it from the map response and
    /// reads it when building rows.
    /// </summary>
    private Dictionary<string, string> _internalToExternal = new Dictionary<string, string>();
    /// <summary>
    /// Maps a Facebook id to a picture URL for the user and each friend. Looking up an id that is
    /// not present throws KeyNotFoundException, which ends the coroutine.
    /// </summary>
    private Dictionary<string, string> _externalToPic = new Dictionary<string, string>();

    private Coroutine _fetch;

    private void OnEnable()
    {
        _currentSeason = 0;
        if (ArenaPlug.IsLoggedIn)
        {
            // Both uploads run only when logged in and nobody waits for them to finish; the season
            // number is sent as the leaderboard level.
            StartCoroutine(SaveToLeaderboard(1, SavesManager.GetInt("S1SurvivalHighscore", 0)));
            StartCoroutine(SaveToLeaderboard(2, SavesManager.GetInt("S2SurvivalHighscore", 0)));
        }
        LeaderBoardInit();
    }

    public void Login()
    {
        ArenaPlug.ArenaLogin();
    }

    private void Update()
    {
        // Switches to the leaderboard panel on the first frame after login completes while the
        // login panel is still showing.
        if (ArenaPlug.IsLoggedIn&&LoginBoard.activeSelf)
        {
            LeaderBoardInit();
        }

        if (_currentSeason != Sss.SelectedSeason && ArenaPlug.IsLoggedIn)
        {
            _currentSeason = Sss.SelectedSeason;

            // A fetch still running for the season before stops, so that two never fill the maps.
            if (_fetch != null) StopCoroutine(_fetch);
            _fetch = StartCoroutine(GetUserData());
        }
    }

    public IEnumerator GetUserData()
    {
        Hashtable headers = new Hashtable();
        headers.Add("Accept", "application/json");

        // Clearing first lets this fetch Add the same ids again without a throw. A duplicate id
        // within one response would still throw.
        _internalToExternal.Clear();
        _externalToPic.Clear();
        _friendsId.Clear();
        _friendsImageUrls.Clear();

        // One Graph call returns the user's id and picture together with each friend's id and
        // picture, using the stored access token.
        var url = "https://graph.facebook.com/v2.1/me?fields=id,picture,friends.fields(id,picture)&access_token=" + ArenaPlug.FBAccessToken;

        var www = new WWW(url, null, headers);

        yield return www;

        // A failed request (offline, say) leaves the board as it was.
        if (!string.IsNullOrEmpty(www.error)) yield break;

        var response = SimpleJSON.JSONNode.Parse(www.text);

        _userId = response["id"].Value;
        _userImageUrl = response["picture"]["data"]["url"].Value;
        _externalToPic.Add(_userId, _userImageUrl);
        
        for (int i = 0; i < response["friends"]["data"].Count; i++)
        {
            SimpleJSON.JSONClass friend = response["friends"]["data"][i].AsObject;
            string id = friend["id"].ToString().Trim('\"');
            _friendsId.Add(id);
            string imgUrl = friend["picture"]["data"]["url"].ToString().Trim('\"');
            _friendsImageUrls.Add(imgUrl);

            _externalToPic.Add(id, imgUrl);
        }

        // The leaderboard step is stored in _fetch, so a season change during that step stops it
        // too.
        _fetch = StartCoroutine(GetLeaderboard());
    }

    public void LeaderBoardInit()
    {
        if (ArenaPlug.IsLoggedIn)
        {
            LeaderBoard.SetActive(true);
            LoginBoard.SetActive(false);
        }
        else
        {
            LeaderBoard.SetActive(false);
            LoginBoard.SetActive(true);
        }
    }
    private IEnumerator SaveToLeaderboard(int season, int score)
    {
        Hashtable headers = new Hashtable();
        headers.Add("Content-Type", "application/json");

        // The body is built by hand; for example, score 1200 in season 2 gives { "score" : 1200,
        // "level" : 2}.
        string jsonString = "{ \"score\" : "+score+", \"level\" : " + season + "}";

        byte[] body = Encoding.UTF8.GetBytes(jsonString);

        var url = ArenaPlug.BaseUrl + "my/leaderboard/"+ArenaPlug.GameKey;

        // Passing a body makes WWW send a POST to the player's leaderboard entry for this game.
        var www = new WWW(url, body, headers);

        Debug.Log(www.text);

        yield return www;

        Debug.Log("Error : " + www.error);
    }
    private IEnumerator GetLeaderboard()
    {
        Hashtable headers = new Hashtable();
        headers.Add("Accept", "application/json");

        string ids = string.Empty;
        
        if (_friendsId.Count!=0)
        {
            ids += string.Join(",", _friendsId.ToArray());
        }

        // Joins the Facebook ids with the user's id last. For example, friends 11 and 22 with user
        // 33 give "11,22,33", and with no friends the result is ",33".
        ids += "," + _userId;

        //Получаем список игроков в друзьях и самого пользователя с их ID внутри Arena
        string url = ArenaPlug.BaseUrl + "external_accounts/facebook/" + ids + "/map";
        
        var www = new WWW(url, null, headers);

        Debug.Log("----:" + url);

        yield return www;

        Debug.Log("Response : " + www.text);

        if (!string.IsNullOrEmpty(www.error)) yield break;

        List<string> internalIdList = new List<string>();

        var response = SimpleJSON.JSONNode.Parse(www.text);

        // Each entry pairs an account_id with an external_id. Every account goes into the map, but
        // the user's own account is left out of internalIdList, so the list holds friends only. A
        // repeated account id makes Add throw.
        for (int i = 0; i < response.Count; i++)
        {
            string internalId = response[i]["account_id"].ToString().Trim('\"');
            
            if (response[i]["external_id"].ToString().Trim('\"') != _userId)
            {
                internalIdList.Add(internalId);
            }

            _internalToExternal.Add(internalId, response[i]["external_id"].ToString().Trim('\"'));
        }

        // Asks for the selected season's level with range=50 for the listed accounts. For example,
        // accounts a and b in season 2 give my/leaderboard/[a,b]/ followed by the game key and
        // /?level=2&range=50.
        url = ArenaPlug.BaseUrl + "my/leaderboard/[" + string.Join(",", internalIdList.ToArray()) + "]/" + ArenaPlug.GameKey + "/?level=" + _currentSeason + "&range=50";

        www = new WWW(url, null, headers);

        Debug.Log(www.text);

        yield return www;

        Debug.Log("Error : " + www.error);

        Debug.Log("Response : " + www.text);

        if (!string.IsNullOrEmpty(www.error)) yield break;

        response = SimpleJSON.JSONNode.Parse(www.text);

        // Set before the rows are built, so the scroller's drag limits follow the new count.
        LeaderboardSize = response.Count;

        // The previous clones are destroyed and forgotten, so each fetch builds the rows from
        // scratch.
        foreach (GameObject e in _leaderboardElements)
        {
            Destroy(e);
        }
        _leaderboardElements.Clear();

        // The template itself becomes row 0, hidden when there is no row, and clones become rows
        // 1 and up.
        Element.SetActive(LeaderboardSize > 0);

        var playerFound = false;

        var isPlayer = false;

        // Row i sits 110 units below the template; for example, row 3 is at the template's y minus
        // 330, the same spacing the scroller clamps with.
        for (int i = 1; i < LeaderboardSize; i++)
        {
            isPlayer = false;
            var go = Instantiate(Element);

            // Parenting first makes the position and scale set below local to the container.
            go.transform.parent = ElementsContainer;
            go.transform.localPosition = Element.transform.localPosition + new Vector3(0, -110 * i);
            go.transform.localScale = new Vector3(1f, 1f, 1f);


            if (_internalToExternal[response[i]["account_id"].ToString().Trim('\"')]==_userId)
            {
                isPlayer = true;
            }

            // Only the first row that matches the user gets the highlighted background; any later
            // match is drawn as an ordinary row.
            if (isPlayer&&!playerFound)
            {
                go.GetComponent<LeaderboardElement>().Init(response[i]["position"].ToString().Trim('\"'), _externalToPic[_internalToExternal[response[i]["account_id"].ToString().Trim('\"')]],
                response[i]["score"].ToString().Trim('\"'), true); 
                
                playerFound = true;
            }
            else
            {
                go.GetComponent<LeaderboardElement>().Init(response[i]["position"].ToString().Trim('\"'), _externalToPic[_internalToExternal[response[i]["account_id"].ToString().Trim('\"')]],
                response[i]["score"].ToString().Trim('\"'), false);
            }

            _leaderboardElements.Add(go);
        }
        // Row 0 is filled last because its highlight flag is !playerFound, which is only known
        // after the loop.
        if (LeaderboardSize > 0)
        {
            Element.GetComponent<LeaderboardElement>().Init(response[0]["position"].ToString().Trim('\"'), _externalToPic[_internalToExternal[response[0]["account_id"].ToString().Trim('\"')]],
            response[0]["score"].ToString().Trim('\"'), !playerFound);
        }
    }
}
