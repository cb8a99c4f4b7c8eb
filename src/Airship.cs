/*
 * Flies an airship back and forth. Each restart mirrors the tween's start and end x, picks new
 * random heights between 75 and 300, flips the sprite horizontally and replays the tween.
 */
using UnityEngine;

public class Airship : MonoBehaviour {

    private TweenPosition _tp;
    void Start()
    {
        _tp = GetComponent<TweenPosition>();
    }

    public void RestartAnimation()
    {
        _tp.from = new Vector3(-_tp.from.x, UnityEngine.Random.Range(75f, 300f));
        _tp.to = new Vector3(-_tp.to.x, UnityEngine.Random.Range(75f, 300f));
        transform.localScale = new Vector3(-transform.localScale.x,
            transform.localScale.y, transform.localScale.z);
        _tp.ResetToBeginning();
        _tp.PlayForward();
    }
}
