/*
 * Spins MillTransform around z at Speed degrees per second. A click while it spins stops it for
 * three seconds, and clicks during the stop are ignored.
 */
using UnityEngine;
using System.Collections;

public class Mill : MonoBehaviour 
{
    public Transform MillTransform;

    bool Active = true;

    public float Speed = 100;

	void Update () 
    {
        if (Active)
            MillTransform.eulerAngles += new Vector3(0, 0, Speed * Time.deltaTime);
	}

    IEnumerator StopMill()
    {
        Active = false;
        yield return new WaitForSeconds(3);
        Active = true;
    }

    void OnMouseDown()
    {
        if (Active)
            StartCoroutine(StopMill());
    }
}
