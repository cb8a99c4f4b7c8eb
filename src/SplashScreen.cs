/*
 * Waits 2.5 seconds after Start, then loads the MenuLoadScreen scene.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour
{
	void Start () 
	{
	    StartCoroutine(NextScene());
	}

    private IEnumerator NextScene()
    {
        yield return new WaitForSeconds(2.5f);

        Application.LoadLevel("MenuLoadScreen");
    }
}
