/*
 * Shows Activate, hides Deactivate and plays the click sound, which is loaded once in Start.
 */
using UnityEngine;

public class SimpleButton : MonoBehaviour
{
    public GameObject Activate;
    public GameObject Deactivate;

	private GameObject _clickSound;

	private void Start () 
	{
        _clickSound = Resources.Load<GameObject>(SoundData.UIButtonClick);
	}

    private void OnClick()
    {
        Activate.SetActive(true);
        Deactivate.SetActive(false);
		Instantiate(_clickSound);
    }
}
