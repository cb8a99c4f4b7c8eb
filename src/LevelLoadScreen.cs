/*
 * Plays the pre-level loading screen. The earth, castle and light rotate at fixed degrees per
 * second. After two seconds the player, crowd and interface appear, the level unpauses and the
 * panel destroys itself.
 */
using UnityEngine;

public class LevelLoadScreen : MonoBehaviour {

    public GameObject Earth;

    public GameObject Light;

    public GameObject Castle;

    public GameObject Player;

    public GameObject Crowd;

    public GameObject ThisPanel;

    public GameObject Ui;

    private float _time;

    private const float Delay = 2.0f;

    private bool _loaded;

    void OnEnable()
    {
        // Resets the time scale to 1 so that deltaTime, and with it the two-second timer, advances
        // even if it was left at 0.
        Time.timeScale = 1f;
    }

	void Start ()
	{
	    Instantiate(Resources.Load<GameObject>(SoundData.UIGamePreloader));
	}


	void Update () {
        Earth.transform.eulerAngles += new Vector3(0, 0, 37)*Time.deltaTime;
        Castle.transform.eulerAngles += new Vector3(0, 0, 10) * Time.deltaTime;
        Light.transform.eulerAngles += new Vector3(0, 0, -20) * Time.deltaTime;
        _time += Time.deltaTime;
        if (_time > Delay && !_loaded)
        {
            _loaded = true;
            Player.SetActive(true);
            Crowd.SetActive(true);
            Ui.SetActive(true);
            LevelController.Paused = false;
            Destroy(ThisPanel);
        }
	}
}
