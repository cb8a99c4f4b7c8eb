/*
 * Rocks the object forever between z rotations of 15 and -15 degrees, one second each way. Each
 * tween's oncomplete calls the method that starts the opposite swing.
 */
using UnityEngine;

public class dec_env02 : MonoBehaviour 
{
	void Start ()
	{
		iTween.RotateTo(gameObject, iTween.Hash("z", 15f, "time", 1f, "easetype", "easeInOutCubic", "oncomplete", "RotateToRight"));
	}

	void RotateToRight()
	{
		iTween.RotateTo(gameObject, iTween.Hash("z", -15f, "easetype", "easeInOutCubic", "time", 1f, "oncomplete", "RotateToLeft"));
	}

	void RotateToLeft()
	{
		iTween.RotateTo(gameObject, iTween.Hash("z", 15f, "easetype", "easeInOutCubic", "time", 1f, "oncomplete", "RotateToRight"));
	}
}
