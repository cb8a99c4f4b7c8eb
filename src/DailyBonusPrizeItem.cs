/*
 * Animates a prize: Rays spin 25 degrees per second regardless of frame rate, and the coin steps
 * through its sprites every 0.06 s. CoinB's scale tween starts once the second-to-last frame has
 * shown. After a 3-second pause the animation repeats by starting a fresh coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusPrizeItem : MonoBehaviour
{
    public Transform Rays;
    public UI2DSprite Coin;

    public TweenScale CoinB;

    public Sprite[] CoinAnimationSprites;
    // Use this for initialization
    void Start () {
        StartCoroutine(CoinAnimation());
    }
    void Update()
    {
        Rays.Rotate(0,0,25*Time.deltaTime);
    }
    IEnumerator CoinAnimation()
    {
        for (var i = 0; i < CoinAnimationSprites.Length; i++)
        {
            Coin.nextSprite = CoinAnimationSprites[i];
            yield return new WaitForSeconds(0.06f);
            if (i == CoinAnimationSprites.Length - 2)
            {
                CoinB.ResetToBeginning();
                CoinB.PlayForward();
            }
            
        }
        yield return new WaitForSeconds(3);
        StartCoroutine(CoinAnimation());
    }
}
