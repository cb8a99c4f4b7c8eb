/*
 * Swipe viewer for the images Images/UI/FUE/1 through 11, using two elements that alternate as the
 * shown and the incoming picture. Update turns a drag of more than DeltaTouch pixels into Scroll.
 * Scroll loads the destination image into the linked element, slides both 1500 units and commits
 * the new selection at once. A one-shot timer then restores _ready after 500 ms.
 */
using System.Threading;
using UnityEngine;

public class FUEScrollMain : MonoBehaviour
{
    public int SelectedId;
    public GameObject SelectedElement;
    public UILabel PageLabel;

    private bool _ready = true;
    private bool _touchStarted;
    private float _touchX;
    private const float DeltaTouch = 25f;
    /// <summary>
    /// Ids run 0..10 and wrap, so forward from 10 goes to 0 and back from 0 goes to 10.
    /// </summary>
    private int _lastId = 10;
    Timer _timer;

    void OnEnable()
    {
        _touchStarted = false;
        _ready = true;
        // Re-centres the shown element and parks its partner off screen at x 1500, ready to slide
        // in.
        SelectedElement.transform.localPosition = Vector3.zero;
        SelectedElement.GetComponent<UITexture>().mainTexture =
            Resources.Load<Texture2D>("Images/UI/FUE/" + (SelectedId + 1));
        SelectedElement.GetComponent<FUEScrollElement>().LinkedElement.transform.localPosition = new Vector3(1500, 0, 0);
        // File numbers are id + 1, so id 0 loads image 1 and the label reads "- 1 -".
        PageLabel.text = "- " + (SelectedId + 1).ToString() + " -";
    }
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            _touchStarted = false;
        }

        if (_touchStarted && _ready)
        {
            if (_touchX - Input.mousePosition.x > DeltaTouch)
            {
                Scroll(1);
            }
            else if (_touchX - Input.mousePosition.x < -DeltaTouch)
            {
                Scroll(-1);
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            _touchStarted = true;
            _touchX = Input.mousePosition.x;
        }
    }

    private void Scroll(int direction)
    {
        _ready = false;
        _touchX = Input.mousePosition.x;
        var destination = SelectedId + direction;

        if (destination > _lastId)
        {
            destination = 0;
        }
        else if (destination < 0)
        {
            destination = _lastId;
        }

        PageLabel.text = "- " + (destination + 1) + " -";

        var mainTweenPosition = SelectedElement.GetComponent<TweenPosition>();
        var tweenPosition = SelectedElement.GetComponent<FUEScrollElement>().LinkedElement.GetComponent<TweenPosition>();
        tweenPosition.gameObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture2D>("Images/UI/FUE/" + (destination + 1));

        mainTweenPosition.from = Vector3.zero;
        mainTweenPosition.to = new Vector3(-1500 * direction, 0);

        mainTweenPosition.ResetToBeginning();
        mainTweenPosition.PlayForward();

        tweenPosition.from = new Vector3(1500 * direction, 0);
        tweenPosition.to = Vector3.zero;

        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();

        // Change(500, 0) fires the callback once after 500 ms, and swipes are ignored until then.
        _timer = new Timer(TimerCallback);
        _timer.Change(500, 0);

        // The incoming element becomes the selected one straight away, so the next scroll slides
        // it out.
        SelectedElement = tweenPosition.gameObject;
        SelectedId = destination;


    }
    private void TimerCallback(object obj)
    {
        _ready = true;
        // The timer made without a state object is handed in as its own state.
        ((Timer)obj).Dispose();
    }
}
