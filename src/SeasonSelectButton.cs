/*
 * The button wobbles while its season has fewer completed levels than the season holds. A click
 * works only if the season is unlocked and the scroller is idle; it then plays a sound and
 * switches views.
 */
using UnityEngine;

public class SeasonSelectButton : MonoBehaviour
{
    public SeasonSelectScroll Sss;
    public int SeasonId;
    public GameObject Deactivate;
    public GameObject Activate;
	public GameObject ClickSound;

    private void OnEnable()
    {
        if (SavesManager.GetInt("Season" + SeasonId + "LevelsCompleted",0) < GameController.SeasonLevels[SeasonId-1])
        {
            GetComponent<TweenRotation>().enabled = true;
        }
        else
        {
            GetComponent<TweenRotation>().enabled = false;
        }
    }
    private void OnClick()
    {
        if (SeasonId <= Sss.SeasonsUnlocked && Sss.CanScroll)
        {
			Instantiate(ClickSound);
            Activate.SetActive(true);
            Deactivate.SetActive(false);
        }
    }
}
