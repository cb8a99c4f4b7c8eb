/*
 * Slides the leaderboard panel down onto the screen or back up, playing a sound each way. A click
 * toggles it, and so does a vertical swipe of more than 25 pixels. After each toggle, _isReady
 * blocks clicks for one second; swipes do not check it. While the panel stays closed, a hint loop
 * nudges it down 110 units and shows a label. The loop ends at the first check that finds the
 * panel open and is never restarted.
 */
using UnityEngine;
using System.Collections;

public class LeaderboardShowButton : MonoBehaviour
{
    private bool _isReady;
    private bool _lbOnScreen;
    public TweenPosition Tp;

    /// <summary>
    /// Holds the pointer y at the last button-down, set in Update. A release compares against it to
    /// detect a swipe.
    /// </summary>
    private float _mouseY;

    public GameObject LeaderboardText;
    public GameObject ScrollArrows;

    /// <summary>
    /// The closed-panel y, taken once in Start. Every tween target is an offset from it, and the
    /// open position is 600 below.
    /// </summary>
    private float _startY;

    private void OnPress(bool isDown)
    {
        if (!isDown)
        {
            
            if (!_lbOnScreen)
            {
                // A release more than 25 pixels above the press opens the panel; for example, a
                // press at 300 and a release at 340 give -40.
                if (_mouseY - Input.mousePosition.y < -25f)
                {
                    _mouseY = Input.mousePosition.y;
                    StartCoroutine(Click());
                }
            }
            if (_lbOnScreen)
            {
                if (_mouseY - Input.mousePosition.y > 25f)
                {
                    _mouseY = Input.mousePosition.y;
                    StartCoroutine(Click());
                }
            }
        }   

    }
    private void Start()
    {
        _startY = Tp.transform.localPosition.y;
        StartCoroutine(ShowHint());
    }
    private void OnEnable()
    {
        // Re-enabling hides the hint label and allows clicks again, even if a cycle stopped before
        // resetting _isReady.
        LeaderboardText.SetActive(false);
        _isReady = true;
    }

    private IEnumerator ShowHint()
    {
        yield return new WaitForSeconds(1);

        if (!_lbOnScreen)
        {
            LeaderboardText.SetActive(true);

            // Each tween starts from the current position, so a hint that starts mid-move does not
            // jump.
            Tp.from = new Vector3(Tp.transform.localPosition.x, Tp.transform.localPosition.y);
            Tp.to = new Vector3(Tp.transform.localPosition.x, _startY - 110);
            Tp.ResetToBeginning();
            Tp.PlayForward();

            
            yield return new WaitForSeconds(3);

            if (!_lbOnScreen)
            {
                Tp.from = new Vector3(Tp.transform.localPosition.x, Tp.transform.localPosition.y);
                Tp.to = new Vector3(Tp.transform.localPosition.x, _startY);
                Tp.ResetToBeginning();
                Tp.PlayForward();

                yield return new WaitForSeconds(2.5f);

                LeaderboardText.SetActive(false);

                // Each hint cycle lasts 6.5 seconds (1 + 3 + 2.5) before it starts again.
                StartCoroutine(ShowHint());
            }
        }      
    }

    private void OnClick()
    {
        if (_isReady)
        {
            StartCoroutine(Click());
        }
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _mouseY = Input.mousePosition.y;
        }
    }

    private IEnumerator Click()
    {
        LeaderboardText.SetActive(false);   
        // The scroll arrows are shown on every toggle, closing included.
        ScrollArrows.SetActive(true);

        _isReady = false;

        if (!_lbOnScreen)
        {
            _lbOnScreen = true;
            Tp.from = new Vector3(Tp.transform.localPosition.x, Tp.transform.localPosition.y);
            Tp.to = new Vector3(Tp.transform.localPosition.x, _startY - 600);
            Tp.ResetToBeginning();
            Tp.PlayForward();

            Instantiate(Resources.Load(SoundData.UILeaderboardDown));
        }
        else
        {
            _lbOnScreen = false;
            Tp.from = new Vector3(Tp.transform.localPosition.x, Tp.transform.localPosition.y);
            Tp.to = new Vector3(Tp.transform.localPosition.x, _startY);
            Tp.ResetToBeginning();
            Tp.PlayForward();

            Instantiate(Resources.Load(SoundData.UILeaderboardUp));
        }

        // _isReady stays false for the length of the one-second tween.
        yield return new WaitForSeconds(1);
        _isReady = true;
    }
}
