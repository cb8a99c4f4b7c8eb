using UnityEngine;

public class SpriteAnimatorInit : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// BackID selects the Animator state for the current season.
		GetComponent<Animator>().SetInteger("BackID", LevelController.SeasonId);
	}

}
