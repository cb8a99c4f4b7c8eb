/*
 * Pages a season's level grid by tweening between preset positions, one page per ten levels. On
 * start and on each enable it opens on the page that holds the latest completed level. Both Init
 * and Move run a half-second cooldown. Update hides the left button on page 1 and the right button
 * on the last page.
 */
using System.Collections;
using UnityEngine;

public class LevelScroll : MonoBehaviour
{
    public Vector3[] Positions;

    public TweenPosition Tp;

    public ScrollIndicator Indicator;

    private int _currentPosition;

    private int _targetPosition;

    public int Season;

    public int Pages;

    private bool _canScroll;

    public GameObject RightButton;

    public GameObject LeftButton;

    private void PositionInit()
    {
        switch (Season)
        {
            case 1:
                // Pages are 1-based. With 15 completed, ceil(1.5) gives page 2, and 20 also gives
                // 2. With 0 completed the result would be 0, hence the override to page 1. Any
                // other season value leaves the page unchanged.
                _currentPosition = Mathf.CeilToInt(GameController.S1LevelsCompleted/10f);
                if (GameController.S1LevelsCompleted == 0)
                {
                    _currentPosition = 1;
                }
                break;
            case 2:
                _currentPosition = Mathf.CeilToInt(GameController.S2LevelsCompleted / 10f);
                if (GameController.S2LevelsCompleted == 0)
                {
                    _currentPosition = 1;
                }
                break;
        }
    }

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        RightButton.SetActive(true);
        LeftButton.SetActive(true);
        PositionInit();
        Indicator.Rebuild(_currentPosition - 1);
        // Positions is 0-based while pages are 1-based, so page n maps to Positions[n - 1].
        transform.localPosition = Positions[_currentPosition - 1];
        _targetPosition = _currentPosition;
        StartCoroutine(ScrollCooldown());
    }

    IEnumerator ScrollCooldown()
    {
        _canScroll = false;
        yield return new WaitForSeconds(0.5f);
        _canScroll = true;
    }

    void Update()
    {
        // Init and Move re-enable both buttons, and these checks hide the one pointing past an
        // edge on the next frame.
        if (_currentPosition == 1 && LeftButton.activeSelf)
        {
            LeftButton.SetActive(false);
        }
        if(_currentPosition == Pages && RightButton.activeSelf)
        {
            RightButton.SetActive(false);
        }
    }

    public void MoveRight()
    {
        Move(1);
    }

    public void MoveLeft()
    {
        Move(-1);
    }

    private void Move(int direction)
    {
        _targetPosition = _currentPosition + direction;
        // Clamping keeps a move past either end on the edge page, so the tween just replays to
        // where it already is.
        _targetPosition = Mathf.Clamp(_targetPosition, 1, Positions.Length);
        // Starting from the current value lets a new move take over from a tween still in progress
        // without a jump.
        Tp.SetStartToCurrentValue();
        Tp.to = Positions[_targetPosition - 1];
        Tp.ResetToBeginning();
        Tp.PlayForward();
        RightButton.SetActive(true);
        LeftButton.SetActive(true);
        _currentPosition = _targetPosition;
        Indicator.Rebuild(_currentPosition - 1);
        StartCoroutine(ScrollCooldown());
    }
}
