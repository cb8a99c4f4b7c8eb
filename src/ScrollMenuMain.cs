/*
 * Coordinates the main menu carousel. It owns the Ready flag that MenuScrollButton moves clear and
 * set, and it opens the view named by the front button. After a touch is released, it re-centres
 * the carousel if the carousel has scrolled past either end.
 */
using UnityEngine;

public class ScrollMenuMain : MonoBehaviour
{
    public MenuScrollButton[] Buttons;
    public bool Ready = true;
    public GameObject ComicsView;
    public GameObject SeasonSelectView;
    public GameObject HallOfFameView;
    public GameObject SurvivalView;
    public GameObject ThisView;
    private const float ScrollDeltaRange = 200f;
    private float _touchX;
    private bool _touchStarted;
    private bool _survivalFront = true;
    private GameObject _scrollSound;

    void Start()
    {
        _scrollSound = Resources.Load<GameObject>(SoundData.UIMenuScrollSound);
    }

    void OnEnable()
    {
        Ready = true;
        _touchStarted = false;
    }

    public void Click(string buttonName, GameObject from)
    {
        switch (buttonName)
        {
            case "CampaignButton":
                ArenaPlug.TrackPageView("runningking/main_menu/campaign");
                // The comic shows only while the saved flag is 0; after that, campaign goes
                // straight to season select.
                if (SavesManager.GetInt("CampaignComicsViewed") == 0)
                {
                    ComicsView.SetActive(true);
                }
                else
                {
                    SeasonSelectView.SetActive(true);
                }
                ThisView.SetActive(false);
                break;
            case "SurvivalButton":
                ArenaPlug.TrackPageView("runningking/survival");
                ThisView.SetActive(false);
                SurvivalView.SetActive(true);
                break;
            case "FameHallButton":
                ArenaPlug.TrackPageView("runningking/main_menu/hall_of_fame");
                HallOfFameView.SetActive(true);
                ThisView.SetActive(false);
                break;
        }

    }

    void Update()
    {
        // Mouse button 0 also reports single touches on mobile by default, so this tracks whether
        // a finger or button is down.
        if (Input.GetMouseButtonUp(0))
        {
            _touchStarted = false;
        }

        if (Input.GetMouseButtonDown(0))
        {
            _touchStarted = true;
            _touchX = Input.mousePosition.x;
        }

        // Snapping needs both a finished move and a released touch, so it never starts while a
        // tween or drag is in progress.
        if (Ready && !_touchStarted)
        {
            // Buttons[0] and Buttons[2] act as the first and last entries, so at least three
            // buttons are needed. If the first sits at a positive slot, all buttons move by its
            // negative; for example, first at 1 moves everything by -1, back to 0.
            var position = Buttons[0].CurrentPosition;
            if (position > 0)
            {
                Instantiate(_scrollSound);
                foreach (var item in Buttons)
                {
                    StartCoroutine(item.Move(-position));
                }
            }

            // Likewise, a last entry at -1 moves everything by +1.
            position = Buttons[2].CurrentPosition;
            if (position < 0)
            {
                Instantiate(_scrollSound);
                foreach (var item in Buttons)
                {
                    StartCoroutine(item.Move(-position));
                }
            }
        }
    }

}
