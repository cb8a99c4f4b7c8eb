/*
 * The first time the barrel becomes visible, sets its Active animator flag after a random delay of
 * 0.5 to 2.5 seconds. Activated keeps later sightings from starting the coroutine again.
 */
using UnityEngine;
using System.Collections;

public class dec_barrel02 : MonoBehaviour {

    bool Activated;

    IEnumerator Activate()
    {
        Activated = true;
        yield return new WaitForSeconds(Random.Range(0.5f, 2.5f));
        GetComponent<Animator>().SetBool("Active", true);
    }

    void OnBecameVisible()
    {
        if (!Activated)
            StartCoroutine(Activate());
    }
}
