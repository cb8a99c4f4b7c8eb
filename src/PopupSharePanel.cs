/*
 * When enabled, waits 0.75 seconds and then slides the panel from x 0 to x -155 at y 100.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupSharePanel : MonoBehaviour
{

    void OnEnable()
    {
        StartCoroutine(Animate());
    }

    IEnumerator Animate()
    {
        yield return new WaitForSeconds(0.75f);
        TweenPosition tp = GetComponent<TweenPosition>();
        tp.from = new Vector3(0, 100);
        tp.to = new Vector3(-155, 100);
        tp.PlayForward();
    }
}
