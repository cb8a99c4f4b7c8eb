/*
 * Applies SortingLayer at start to this object's renderer, including one drawing an attached
 * particle system.
 */
using UnityEngine;

public class SetSortingLayer : MonoBehaviour 
{
	public string SortingLayer;

	private void Start()
	{
		if(GetComponent<ParticleSystem>())
			GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = SortingLayer;
		if(GetComponent<Renderer>())
			GetComponent<Renderer>().sortingLayerName = SortingLayer;
	}
}
