/*
 * When enabled, the button spins in from a random tilt of up to 60 degrees while scaling up from
 * zero. A click sets Target active or inactive according to Show.
 */
using UnityEngine;

public class GamePauseFUE : MonoBehaviour
{
    public Texture2D Pressed;
    public Texture2D Normal;
    public GameObject Target;
    public bool Show;
    private TweenRotation _tr;
    private TweenScale _ts;

    void OnEnable()
    {
        _tr = GetComponent<TweenRotation>();
        _ts = GetComponent<TweenScale>();
        // The animation setup is skipped when either tween component is missing.
        if (_tr && _ts)
        {
            _tr.from = new Vector3(0, 0, Random.Range(-60f, 60f));
            _tr.to = Vector3.zero;
            _tr.PlayForward();
            _ts.from = Vector3.zero;
            _ts.to = new Vector3(1, 1, 1);
            _ts.PlayForward();
        }
    }

    void OnPress(bool isDown)
    {
        GetComponent<UITexture>().mainTexture = isDown ? Pressed : Normal;
    }

    void OnClick()
    {
        Target.SetActive(Show);
    }
}
