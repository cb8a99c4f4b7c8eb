/*
 * Waits Delay seconds after the object starts, then destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;

public class Destroy : MonoBehaviour 
{
	public float Delay;
	private void Start()
	{
		StartCoroutine(DestroyThis());
	}
	
	private IEnumerator DestroyThis()
	{
		yield return new WaitForSeconds(Delay);
		Destroy(gameObject);
	}
}
