/*
 * On each enable, logs a page view, replays the slide-in tween and loads the credits text for the
 * current language id.
 */
using UnityEngine;

public class Credits : MonoBehaviour
{
    void OnEnable()
    {
        ArenaPlug.TrackPageView("runningking/main_menu/info");
        var tp = GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.PlayForward();
        GetComponent<UILabel>().text = Resources.Load<TextAsset>("Credits/" + GameController.OptLangId).ToString();
    }
}
