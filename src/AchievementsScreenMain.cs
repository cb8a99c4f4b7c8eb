/*
 * Runs the two-page achievements grid and its zoomed single-achievement view, turning horizontal
 * drags into page or picture slides. Update tracks a press, and once the pointer has moved more
 * than DeltaTouch pixels it starts MovePages or MoveZoomedPic, depending on Zoomed. Both
 * coroutines clear Ready at once and slide the outgoing and incoming objects 1500 units. Only
 * after half a second do they commit the new selection and set Ready again, and the screen's click
 * handlers check Ready before acting.
 */
using System.Collections;
using UnityEngine;

public class AchievementsScreenMain : MonoBehaviour
{
    public GameObject[] Pages;
    public GameObject[] Achievements;
    public GameObject HallOfFameView;
    public GameObject ZoomDialog;
    public AchievementsScreenZoom Asz;
    public Vector3 StartZoomPosition;
    public int SelectedAchievement;
    public int SelectedPage;
    public GameObject SelectedZoomedObj;
    public bool Zoomed;
    
    private bool _touchStarted;
    private float _touchX;
    private const float DeltaTouch = 25f;
    private const int LastPageId = 1;
    private const int LastAchievementId = 9;
    private GameObject _scrollSound;
    public UILabel Page;
    public bool Ready = true;

    void Start()
    {
        _scrollSound = Resources.Load<GameObject>(SoundData.UIMenuScrollSound);
    }

    /// <summary>
    /// Restores the unzoomed grid on the page last shown, so reopening the screen keeps
    /// SelectedPage but drops any zoom.
    /// </summary>
    void OnEnable()
    {
        ZoomDialog.SetActive(false);
        Ready = true;
        _touchStarted = false;
        Zoomed = false;
        Pages[SelectedPage].SetActive(true);
        Pages[SelectedPage].GetComponent<UIWidget>().alpha = 1;
        Page.text = (SelectedPage+1).ToString();
    }
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            _touchStarted = false;
        }

        if (_touchStarted && Ready)
        {
            // Press at x 400 and drag to 370: the difference is 30, which exceeds 25, so the
            // direction is 1 (next), while dragging right gives -1. Each coroutine clears Ready
            // before its first yield, so one drag starts only one slide.
            if (_touchX - Input.mousePosition.x > DeltaTouch)
            {
                StartCoroutine(Zoomed ? MoveZoomedPic(1) : MovePages(1));
            }
            else if (_touchX - Input.mousePosition.x < -DeltaTouch)
            {
                StartCoroutine(Zoomed ? MoveZoomedPic(-1) : MovePages(-1));
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            _touchStarted = true;
            _touchX = Input.mousePosition.x;
        }
    }

    public IEnumerator MovePages(int direction)
    {

        Ready = false;
        Instantiate(_scrollSound);
        // Re-anchors the drag here, so keeping the finger down needs another 25 pixels of movement
        // to start the next slide.
        _touchX = Input.mousePosition.x;
        var destination = SelectedPage + direction;

        // Wraps across pages 0..LastPageId, so going forward from page 1 gives 0 and going back
        // from 0 gives 1.
        if (destination > LastPageId)
        {
            destination = 0;
        }
        else if (destination < 0)
        {
            destination = LastPageId;
        }

        Page.text = (destination+1).ToString();

        Pages[destination].SetActive(true);

        var mainTweenPosition = Pages[SelectedPage].GetComponent<TweenPosition>();
        var tweenPosition = Pages[destination].GetComponent<TweenPosition>();

        mainTweenPosition.from = Vector3.zero;
        // With direction 1 the old page goes to x -1500 and the new one comes in from +1500; -1
        // mirrors this.
        mainTweenPosition.to = new Vector3(-1500 * direction, 0);

        mainTweenPosition.ResetToBeginning();
        mainTweenPosition.PlayForward();

        tweenPosition.from = new Vector3(1500 * direction, 0);
        tweenPosition.to = Vector3.zero;

        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();

        Pages[destination].GetComponent<AchievementsScreenPage>().TweenStart();

        yield return new WaitForSeconds(.5f);

        Pages[SelectedPage].SetActive(false);

        // Committed only after the tweens end, so the deactivation above still targets the
        // outgoing page.
        SelectedPage = destination;

        Ready = true;
    }
    IEnumerator MoveZoomedPic(int direction)
    {
        Ready = false;
        Instantiate(_scrollSound);
        _touchX = Input.mousePosition.x;
        // Wraps across ids 0..LastAchievementId. It must change before UpdateData below, which
        // reads SelectedAchievement to fill the incoming picture.
        SelectedAchievement = SelectedAchievement + direction;

        if (SelectedAchievement > LastAchievementId)
        {
            SelectedAchievement = 0;
        }
        else if (SelectedAchievement < 0)
        {
            SelectedAchievement = LastAchievementId;
        }
        var mainTweenPosition = SelectedZoomedObj.GetComponent<TweenPosition>();
        // The zoomed view alternates between two pictures that name each other as LinkedPic, and
        // the hidden one is filled and slid in.
        var tweenPosition = SelectedZoomedObj.GetComponent<AchievementsScreenZoomedPic>().LinkedPic.GetComponent<TweenPosition>();

        mainTweenPosition.from = Vector3.zero;
        mainTweenPosition.to = new Vector3(-1500 * direction, 0);

        mainTweenPosition.ResetToBeginning();
        mainTweenPosition.PlayForward();

        tweenPosition.from = new Vector3(1500 * direction, 0);
        tweenPosition.to = Vector3.zero;

        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
        tweenPosition.gameObject.GetComponent<AchievementsScreenZoomedPic>().UpdateData();

        yield return new WaitForSeconds(.5f);

        SelectedZoomedObj = tweenPosition.gameObject;

        Ready = true;
    }
}
