/*
 * Shows a jail character's tablet with three key parts, each hidden when its character in the
 * saved key string is '0'. A click unlocks the character if no part is missing and it is not yet
 * unlocked. If a part is missing, a locked notice shows for five seconds. Otherwise the character
 * info opens.
 */
using System.Collections;
using UnityEngine;

public class KeyClick : MonoBehaviour
{
    public GameObject CharacterInfo;

    public JailCharacter Jc;

    public GameObject KeyPart1;

    public GameObject KeyPart2;

    public GameObject KeyPart3;

    public int KeyPart1Id = 0;

    public int KeyPart2Id = 0;

    public int KeyPart3Id = 0;

    public string SaveKey;

    private string _keyData;

    private bool _locked = false;

    public GameObject LockedTablet;

    void OnEnable()
    {
        CharacterInfo.SetActive(false);
        LockedTablet.SetActive(false);
        _keyData = SavesManager.GetString(SaveKey,string.Empty);
        // Each part id indexes one character of the saved string, so the string must be longer
        // than every id.
        if (_keyData[KeyPart1Id] == '0')
        {
            KeyPart1.SetActive(false);
            _locked = true;
        }
        if (_keyData[KeyPart2Id] == '0')
        {
            KeyPart2.SetActive(false);
            _locked = true;
        }
        if (_keyData[KeyPart3Id] == '0')
        {
            KeyPart3.SetActive(false);
            _locked = true;
        }
    }

    void OnClick()
    {
        // A saved value of 1 under the character id means the character is already unlocked.
        if (SavesManager.GetInt(Jc.CharacterID)!=1 && !_locked)
        {
            Object.Instantiate(Resources.Load(SoundData.UIMenuPrisonGateOpen));
            StartCoroutine(Jc.AnimatedUnlock());
        }
        else if(_locked)
        {
            StartCoroutine(LockedTabletActivate());
        }
        else
        {
            CharacterInfo.SetActive(true);
        }
    }

    IEnumerator LockedTabletActivate()
    {
        LockedTablet.SetActive(true);
        yield return new WaitForSeconds(5f);
        LockedTablet.SetActive(false);
    }
}
