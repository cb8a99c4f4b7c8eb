/*
 * Runs the more-games button and loads the thunder sound once. While enabled it loops: wait 5 to
 * 7.5 seconds, play thunder, set Boom for half a second, then reset. A click opens the link that
 * ArenaPlug supplies.
 */
using System.Collections;
using UnityEngine;

public class MoreGames : MonoBehaviour
{
    public Animator Cloud;
    private GameObject _thunderSound;
    void Start()
    {
        ArenaPlug.InitMoreGamesButton();
        _thunderSound = Resources.Load<GameObject>(SoundData.UIMenuThunderHit);
    }

    void OnEnable()
    {
        StartCoroutine(BoomAnimation());
    }

    IEnumerator BoomAnimation()
    {
        Cloud.SetBool("Boom", false);
        yield return new WaitForSeconds(Random.Range(5f, 7.5f));
        Instantiate(_thunderSound);
        Cloud.SetBool("Boom",true);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(BoomAnimation());
    }

    void OnClick()
    {
        Application.OpenURL(ArenaPlug.MoreGamesLink);
    }
}
