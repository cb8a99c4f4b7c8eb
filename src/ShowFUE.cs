/*
 * Shows a one-time tutorial picture when the Player enters this trigger, unless the save key FUE
 * plus Id is already 1. Entry starts a 2.5-second timer and a coroutine that slows Time.timeScale,
 * shows and tweens the FUEContainer picture, and pauses the game. A press after the timer has
 * fired hides the picture, resumes the game, saves the key and deactivates this object.
 */
using UnityEngine;
using System.Collections;
using System.Threading;

public class ShowFUE : MonoBehaviour {

    public string Id;
    private GameObject _img;
    private GameObject _back;
    private bool _isActive;
    private Timer _timer;
    private string _imgPath = "Images/UI/FUE/";

    private bool _ready = true;

    void Start()
    {
        _img = GameObject.Find("FUEContainer").GetComponent<FUEContainer>().FueImage;
        _back = GameObject.Find("FUEContainer").GetComponent<FUEContainer>().FueBack;
    }
    void Update()
    {
        if (_isActive && Input.GetMouseButtonDown(0) && _ready)
        {
            _img.SetActive(false);
            _back.SetActive(false);
            LevelController.ResumeGame();
            SavesManager.SetInt("FUE" + Id,1);
            gameObject.SetActive(false);
        }
    }
    void TimerCallback(object stateInfo)
    {
        _ready = true;
        _timer.Dispose();
    }
    IEnumerator FUE()
    {
        // Each fixed step cuts the scale by twice fixedDeltaTime. At 0.02 that is 0.04 per step,
        // which reaches 0.12 after 22 steps.
        while (Time.timeScale > 0.15f)
        {
            Time.timeScale -= Time.fixedDeltaTime * 2;
            yield return new WaitForFixedUpdate();
        }

        _img.SetActive(true);
        _back.SetActive(true);

        
        _img.GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>(_imgPath + Id);
        var ta = _back.GetComponent<TweenAlpha>();
        ta.from = 0;
        ta.to = 0.8f;
        ta.duration = 0.75f;
        ta.ResetToBeginning();
        ta.PlayForward();

        var ts = _img.GetComponent<TweenScale>();
        ts.from = Vector3.zero;
        ts.to = new Vector3(1, 1, 1);
        ts.duration = 0.75f;
        ts.ResetToBeginning();
        ts.PlayForward();
        _isActive = true;
        LevelController.PauseGame();
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (_ready && col.gameObject.name == "Player" && SavesManager.GetInt("FUE" + Id, 0) != 1 && !_isActive)
        {
            _timer = new Timer(TimerCallback);
            // _ready stays false until this fires, so the picture cannot be dismissed during its
            // first 2.5 s.
            _timer.Change(2500, 0);
            StartCoroutine(FUE());
            _ready = false;
        }
    }
}
