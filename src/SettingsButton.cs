/*
 * Toggles the settings panel. Each accepted click spins this button one full turn over a second,
 * forward to open and back to close. It slides the panel up to TargetY or down to -150 and plays
 * the open or close sound. Further clicks are ignored until that second ends.
 */
using System.Collections;
using UnityEngine;

public class SettingsButton : MonoBehaviour
{
    private bool _activated;
    private bool _ready = true;
    public TweenPosition Panel;
    public float TargetY = 180f;
    private GameObject _openSound;
    private GameObject _closeSound;

    void Start()
    {
        _openSound = Resources.Load<GameObject>(SoundData.UIMenuSettingsPanelOpen);
        _closeSound = Resources.Load<GameObject>(SoundData.UIMenuSettingsPanelClose);
    }

    void OnEnable()
    {
        // Disabling the object stops Switch before it resets _ready, so the flag is cleared here
        // to keep the button usable.
        _ready = true;
    }

    void OnClick()
    {
        if (_ready)
        {
            StartCoroutine(Switch());
        }
    }

    IEnumerator Switch()
    {
        _ready = false;
        if (!_activated)
        {
            _activated = true;
            iTween.RotateBy(gameObject, iTween.Hash(new object[]
                                                        {
                                                            "z", 1f,
                                                            "time", 1f
                                                        }));
            Panel.SetStartToCurrentValue();
            // Open and closed targets differ only in y; x and z follow this button's world
            // position.
            Panel.to = new Vector3(transform.position.x, TargetY, transform.position.z);
            Panel.ResetToBeginning();
            Panel.PlayForward();
            Instantiate(_openSound);
        }
        else
        {
            _activated = false;
            iTween.RotateBy(gameObject, iTween.Hash(new object[]
                                                        {
                                                            "z", -1f,
                                                            "time", 1f
                                                        }));
            Panel.SetStartToCurrentValue();
            Panel.to = new Vector3(transform.position.x, -150, transform.position.z);
            Panel.ResetToBeginning();
            Panel.PlayForward();
            Instantiate(_closeSound);
        }
        yield return new WaitForSeconds(1f);
        _ready = true;
    }
}
