/*
 * Picks level music by the season prefix before '-', so "2-3" loads season2, then plays; other
 * scenes or prefixes play the clip already assigned.
 */
using UnityEngine;

public class LevelMusicInit : MonoBehaviour 
{
	private AudioSource _audioSource;

	private void Start()
	{
		
		_audioSource = GetComponent<AudioSource>();

		if (GameController.LoadSceneName == "Level")
		{
			if (GameController.LoadLevelName.Split('-')[0] == "1")
			{
				_audioSource.clip = Resources.Load<AudioClip>("Sound/Music/season1");
			}

			if (GameController.LoadLevelName.Split('-')[0] == "2")
			{
				_audioSource.clip = Resources.Load<AudioClip>("Sound/Music/season2");
			}
		}

		_audioSource.Play();
	}
}
