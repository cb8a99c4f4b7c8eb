/*
 * Jail cell for a character, unlocked by a saved flag under CharacterID. If the flag is already 1,
 * Start hides the shadow, blind and grid at once. AnimatedUnlock saves the flag and plays three
 * iTween steps of Time seconds each: the grid rises, the blind halves part, and then the blind
 * rises while the shadow drops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JailCharacter : MonoBehaviour
{
    public GameObject Shadow;
    public GameObject Blind;
    public GameObject BlindLeft;
    public GameObject BlindRight;
    public GameObject Grid;

    public string CharacterID;

    /// <summary>
    /// The length in seconds of each step and of each wait between steps. Inside this class the
    /// name hides UnityEngine.Time.
    /// </summary>
    public float Time = 0.7f;

    void Start()
    {
        if (SavesManager.GetInt(CharacterID, 0) == 1)
        {
            Unlock();
        }
    }

    public IEnumerator AnimatedUnlock()
    {
        // The flag is saved before any animation, so the unlock persists even if the coroutine is
        // stopped partway.
        SavesManager.SetInt(CharacterID, 1);
        iTween.MoveTo(Grid, iTween.Hash("y", Grid.transform.localPosition.y + 250, "time", Time, "easetype", "easeInQuad", "islocal", true));
        yield return new WaitForSeconds(Time);
        // Both blind targets derive from BlindLeft's local x.
        iTween.MoveTo(BlindLeft, iTween.Hash("x", BlindLeft.transform.localPosition.x - 300, "time", Time, "easetype", "easeInQuad", "islocal", true));
        iTween.MoveTo(BlindRight, iTween.Hash("x", BlindLeft.transform.localPosition.x + 300, "time", Time, "easetype", "easeInQuad", "islocal", true));
        yield return new WaitForSeconds(Time);
        iTween.MoveTo(Blind, iTween.Hash("y", Blind.transform.localPosition.y + 250, "time", Time, "easetype", "linear", "islocal", true));
        iTween.MoveTo(Shadow, iTween.Hash("y", Shadow.transform.localPosition.y - 250, "time", Time, "easetype", "linear", "islocal", true));
    }

    public void Unlock()
    {
        Shadow.SetActive(false);
        Blind.SetActive(false);
        Grid.SetActive(false);
    }
}
