using UnityEngine;
using System.Collections;

public class dec_barrel02 : MonoBehaviour {

    bool Activate_;

    /// <summary>
    /// The flag is set before the wait, so a second visibility event during the delay starts no
    /// second coroutine.
    /// </summary>
    IEnumerator Activate()
    {
        Activate_ = true;
        yield return new WaitForSeconds(Random.Range(0.5f, 2.5f));
        GetComponent<Animator>().SetBool("Active", true);
    }

    void OnBecameVisible()
    {
        if (!Activate_)
            StartCoroutine(Activate());
    }
}
