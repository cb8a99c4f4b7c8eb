/*
 * Deactivates its own GameObject whenever this component becomes enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementShare : MonoBehaviour
{
	public int id;
	void OnEnable()
	{
		// Activating the object again re-runs OnEnable, so it hides again.
		gameObject.SetActive(false);
	}
}
