/*
 * Fills one leaderboard row with the place and score labels and a medal for places 1 to 3. The
 * player's own row gets a highlighted background. The avatar is then downloaded in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class LeaderboardElement : MonoBehaviour 
{
    public UILabel Score;
    public UITexture Img;
    public UILabel Place;
    public UITexture PlaceIcon;

	private const string ImgPath = "Images/UI/SurvivalMode/Leaderboard/";

    public void Init(string place, string imgUrl, string score, bool player)
    {
        Place.text = place;

        // Places match only as exact strings, so "01" gets no medal. Any other place clears the
        // icon, so a reused row does not keep an old medal.
        switch (place)
        {
            case "1":
                PlaceIcon.mainTexture = Resources.Load<Texture2D>(ImgPath + "1st");
                break;
            case "2":
                PlaceIcon.mainTexture = Resources.Load<Texture2D>(ImgPath + "2nd");
                break;
            case "3":
                PlaceIcon.mainTexture = Resources.Load<Texture2D>(ImgPath + "3rd");
                break;
            default:
                PlaceIcon.mainTexture = null;
                break;
        }

        if (player)
        {
            GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>(ImgPath + "playerback");
        }

        Score.text = score;

        StartCoroutine(LoadImage(imgUrl));
    }
    private IEnumerator LoadImage(string imgUrl)
    {
        var www = new WWW(imgUrl);

        yield return www;

        // This runs once the request completes; until then the row keeps its previous avatar
        // texture.
        Img.mainTexture = www.texture;
    }
}
