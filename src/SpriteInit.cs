/*
 * Loads the sprite at SpriteFolderPath followed by the season id, so season 2 appends "2".
 */
using UnityEngine;

public class SpriteInit : MonoBehaviour {
	public string SpriteFolderPath;

	// Use this for initialization
	void Start () 
	{
		GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(SpriteFolderPath + LevelController.SeasonId.ToString());
	}
}
