/*
 * Drags the leaderboard list up and down with the pointer. While the drag lasts it blocks the
 * season scroller, so one gesture does not also change the season.
 */
using UnityEngine;

public class LeaderboardElementsScroll : MonoBehaviour
{
    public SeasonSelectScroll sss;
    private float _startY;
    private bool _isScrolling;
    public Transform ScrollWidget;
    public LeaderboardMain LeaderboardM;

    private void OnEnable()
    {
        _isScrolling = false;
    }
    private void OnPress(bool isDown)
    {
        if (isDown)
        {
            sss.ScrollBlocked = true;
            _startY = Input.mousePosition.y;
            _isScrolling = true;
        }
    }
    private void Update()
    {
        // A list of four rows or fewer never moves.
        if (_isScrolling&&LeaderboardM.LeaderboardSize>4)
        {
            float newScrollY = ScrollWidget.localPosition.y + Input.mousePosition.y - _startY;
            // Rows are 110 units apart and the list starts at y 175. For example, 8 rows give a
            // range of 175 to 505, which is three rows of travel.
            newScrollY=Mathf.Clamp(newScrollY,175 ,175+110*(LeaderboardM.LeaderboardSize-5));
            ScrollWidget.localPosition = new Vector3(ScrollWidget.localPosition.x, newScrollY);
            _startY = Input.mousePosition.y;
        }

        // Any left-button release, anywhere on screen, ends the drag and lets seasons scroll
        // again.
        if (Input.GetMouseButtonUp(0))
        {
            sss.ScrollBlocked = false;
            _isScrolling = false;
        }
    }
}
