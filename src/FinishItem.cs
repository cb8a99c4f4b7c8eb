/*
 * Each time the object is enabled, it waits half a second and then scales the object up from zero
 * while fading it in from alpha 0 to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishItem : MonoBehaviour
{

    private TweenAlpha _ta;
    private TweenScale _ts;

    void OnEnable()
    {
        _ta = GetComponent<TweenAlpha>();
        _ts = GetComponent<TweenScale>();
        StartCoroutine(Animate());
    }

    IEnumerator Animate()
    {
        yield return new WaitForSeconds(0.5f);
        _ts.from = Vector3.zero;
        _ts.to = new Vector3(1, 1, 1);
        _ts.PlayForward();
        _ta.from = 0;
        _ta.to = 1;
        _ta.PlayForward();
    }
}
