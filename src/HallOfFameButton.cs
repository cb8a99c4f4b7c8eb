/*
 * On click, plays a click sound and swaps Deactivate for Activate, but only while HallOfFameMain
 * reports Ready.
 */
using UnityEngine;

public class HallOfFameButton : MonoBehaviour {

    public HallOfFameMain Hofm;
    public GameObject Deactivate;
    public GameObject Activate;

    private GameObject _clickSound;

    void Start()
    {
        _clickSound = Resources.Load<GameObject>(SoundData.UIButtonClick);
    }

    void OnClick()
    {
        if (Hofm.Ready)
        {
            Instantiate(_clickSound);
            Deactivate.SetActive(false);
            Activate.SetActive(true);
        }
    }
}
