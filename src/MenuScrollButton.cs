/*
 * One entry of the main menu carousel, where CurrentPosition is its slot: 0 is the front and
 * neighbours sit at negative and positive offsets. Clicking a side entry moves every button one
 * slot toward it. Clicking the front entry plays a click and passes its name to ScrollMenuMain.
 * Each move clears the shared ScrollMenuMain.Ready flag and sets it again after 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class MenuScrollButton : MonoBehaviour
{
    public Transform Positions;
    public int CurrentPosition;
    public int TargetPosition;
    public MenuScrollButton[] ButtonsArray;
    private TweenPosition _tp;
    private TweenScale _ts;
    public ScrollMenuMain Smm;
    private Vector3 _clickPos;
    public GameObject Lock;
    private bool _canScroll = true;
    private GameObject _clickSound;
    private GameObject _scrollSound;

    void Start()
    {
        _clickSound = Resources.Load<GameObject>(SoundData.UIButtonClick);
        _scrollSound = Resources.Load<GameObject>(SoundData.UIMenuScrollSound);
        _tp = GetComponent<TweenPosition>();
        _ts = GetComponent<TweenScale>();
    }

    void OnEnable()
    {
        // Snaps to the slot named by CurrentPosition without tweening, clamped as in Move.
        transform.position = Positions.Find(Mathf.Clamp(CurrentPosition, -2, 2).ToString()).transform.position;
        transform.localScale = Positions.Find(Mathf.Clamp(CurrentPosition, -2, 2).ToString()).transform.localScale;
    }

    public void OnClick()
    {
        if (CurrentPosition != 0 && Smm.Ready)
        {
            Instantiate(_scrollSound);
            // A positive slot shifts every button down one slot and a negative slot shifts them up
            // one, bringing the clicked entry toward 0.
            if (CurrentPosition > 0)
            {
                foreach (var item in ButtonsArray)
                {
                    StartCoroutine(item.Move(-1));
                }
            }
            else
            {
                foreach (var item in ButtonsArray)
                {
                    StartCoroutine(item.Move(1));
                }
            }
        }
        else
        {
            Instantiate(_clickSound);
            Smm.Click(name, gameObject);
        }
    }

    public IEnumerator Move(int dir)
    {
        Smm.Ready = false;
        TargetPosition = CurrentPosition + dir;
        // Slot children are named "-2" to "2". A target beyond that range reuses the outer slot
        // while TargetPosition keeps the real offset, so 3 is placed at "2".
        var target = Positions.Find(Mathf.Clamp(TargetPosition, -2, 2).ToString());
        _tp.SetStartToCurrentValue();
        _tp.to = target.localPosition;
        _tp.ResetToBeginning();
        _tp.PlayForward();
        _ts.SetStartToCurrentValue();
        _ts.to = target.localScale;
        _ts.ResetToBeginning();
        _ts.PlayForward();
        // The front entry gets depth -10, which draws it above the side entries at -100.
        if (TargetPosition == 0)
        {
            GetComponent<UI2DSprite>().depth = -10;
        }
        else
        {
            GetComponent<UI2DSprite>().depth = -100;
        }
        yield return new WaitForSeconds(0.3f);
        // CurrentPosition changes only after the wait, so any reads during the tween still see the
        // old slot.
        CurrentPosition = TargetPosition;
        Smm.Ready = true;
    }

}
