/*
 * Sound toggle that, when enabled, shows the texture matching GameController.OptSound and animates
 * in. On click it flips the setting, sets the AudioListener volume to match, saves the settings,
 * updates the texture and logs the change.
 */
using UnityEngine;

public class GameSoundButton : MonoBehaviour {
    public Texture2D On;
    public Texture2D Off;
    private TweenRotation _tr;
    private TweenScale _ts;

    void OnEnable()
    {
        GetComponent<UITexture>().mainTexture = GameController.OptSound == 1 ? On : Off;
        _tr = GetComponent<TweenRotation>();
        _ts = GetComponent<TweenScale>();
        _tr.from = new Vector3(0, 0, Random.Range(-60f, 60f));
        _tr.to = Vector3.zero;
        _tr.PlayForward();
        _ts.from = Vector3.zero;
        _ts.to = new Vector3(1, 1, 1);
        _ts.PlayForward();
    }

    void OnClick()
    {
        // Any nonzero OptSound counts as on and is switched off. Only a value of exactly 1 shows
        // the On texture in OnEnable.
        if(GameController.OptSound != 0)
            {
                ArenaPlug.TrackEvent("runningking/options", "sound", "off", "1");
                GameController.OptSound = 0;
                AudioListener.volume = 0;
                // The settings are saved after OptSound changes, so the stored value matches the
                // new state.
                GameController.SaveSettings();
                GetComponent<UITexture>().mainTexture = Off;
            }
        else
            {
                ArenaPlug.TrackEvent("runningking/options", "sound", "on", "1");
                GameController.OptSound = 1;
                AudioListener.volume = 1;
                GameController.SaveSettings();
                GetComponent<UITexture>().mainTexture = On;
            }
    }
}
