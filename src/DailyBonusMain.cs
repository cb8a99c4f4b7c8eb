/*
 * Opens the daily bonus popup. After 0.25 s the first prize appears with its scale tween. A second
 * later the OK button steps through OkButtonSprites every 0.05 s and ends on the last one, so 10
 * sprites take 0.5 s.
 */
using System.Collections;
using UnityEngine;

public class DailyBonusMain : MonoBehaviour
{
    public UI2DSprite OkButton;
    public Sprite[] OkButtonSprites;
    public GameObject[] Prizes;
    // Use this for initialization
    void Start () {
        StartCoroutine(StartSequence());
    }
   IEnumerator StartSequence()
    {
        yield return new WaitForSeconds(0.25f);

        var ts = Prizes[0].GetComponent<TweenScale>();

        Prizes[0].SetActive(true);
        ts.ResetToBeginning();
        ts.PlayForward();

        yield return new WaitForSeconds(1);

        for (var i = 0; i < OkButtonSprites.Length; i++)
        {
            OkButton.nextSprite = OkButtonSprites[i];
            yield return new WaitForSeconds(0.05f);
        }

    }
}
