/*
 * Scrolls the material's texture horizontally by WaveSpeed per second, after setting a small
 * vertical offset on Start.
 */
using UnityEngine;

public class WaterWave : MonoBehaviour {
	public float WaveSpeed;
	void Start () {
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, 0.01f);
	}

	void Update () {
		GetComponent<Renderer>().material.mainTextureOffset += new Vector2(WaveSpeed * Time.deltaTime, 0);
	}
}
