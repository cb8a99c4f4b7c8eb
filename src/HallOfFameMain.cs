/*
 * Hall-of-fame carousel. When enabled, it switches the music to the halloffame clip if needed and
 * updates the scroll indicator. MoveLeft and MoveRight slide the current button out and the target
 * in across 1500 units, wrapping between 0 and LastButtonId, and Ready is cleared until the
 * half-second slide ends. Escape returns to MainScreen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HallOfFameMain : MonoBehaviour {

    public GameObject MainScreen;
    public int SelectedButton;

    /// <summary>
    /// Cleared while a slide runs; HallOfFameButton ignores clicks while it is false.
    /// </summary>
    public bool Ready;
    public ScrollIndicator2 ScrollIndicatorScript;

    /// <summary>
    /// The highest index into Buttons. With a value of 1, the carousel cycles between indices 0 and
    /// 1.
    /// </summary>
    private const int LastButtonId = 1;
    public GameObject[] Buttons;

    private GameObject _scrollSound;

    public AudioSource MainMusic;

    void Start()
    {
        _scrollSound = Resources.Load<GameObject>(SoundData.UIMenuScrollSound);
    }

    void OnEnable()
    {
        // The clip is reloaded and restarted only when a different clip is set, so returning to
        // this view keeps the music playing.
        if (MainMusic.clip.name != "halloffame")
        {
            MainMusic.clip = Resources.Load<AudioClip>("Sound/Music/halloffame");
            MainMusic.Play();
        }
        Ready = true;
        ScrollIndicatorScript.UpdateIndicator(SelectedButton);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MainScreen.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    public void MoveLeft()
    {
        StartCoroutine(MoveButtons(1));
    }

    public void MoveRight()
    {
        StartCoroutine(MoveButtons(-1));
    }

    IEnumerator MoveButtons(int direction)
    {
        Ready = false;
        Instantiate(_scrollSound);
        // Wrapping example: from 1, MoveLeft gives 2, which is above 1, so it becomes 0. From 0,
        // MoveRight gives -1, which becomes 1.
        int targetButton = SelectedButton + direction;
        if (targetButton > LastButtonId)
        {
            targetButton = 0;
        }
        else if (targetButton < 0)
        {
            targetButton = LastButtonId;
        }

        ScrollIndicatorScript.UpdateIndicator(targetButton);

        TweenPosition mainTweenPosition = Buttons[SelectedButton].GetComponent<TweenPosition>(),
            tweenPosition = Buttons[targetButton].GetComponent<TweenPosition>();
        mainTweenPosition.from = Vector3.zero;
        // A direction of 1 sends the current button to x -1500 and brings the target in from
        // +1500. A direction of -1 mirrors this.
        mainTweenPosition.to = new Vector3(-1500 * direction, 0);
        mainTweenPosition.ResetToBeginning();
        mainTweenPosition.PlayForward();

        tweenPosition.from = new Vector3(1500 * direction, 0);
        tweenPosition.to = Vector3.zero;
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();

        yield return new WaitForSeconds(0.5f);
        SelectedButton = targetButton;
        Ready = true;
    }
}
