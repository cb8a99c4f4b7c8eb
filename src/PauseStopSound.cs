using UnityEngine;

public class PauseStopSound : MonoBehaviour {

	private AudioSource _audioSource;

	private void Start()
	{
		_audioSource = GetComponent<AudioSource>();
		_audioSource.volume = 1.0f;
	}
	// Update is called once per frame
	private void Update () 
	{
		// Pitch zero halts the source while paused and keeps its playback position.
		_audioSource.pitch = LevelController.Paused ? 0 : 1;
	}
}
