/*
 * Shows end-of-level popups one at a time from a queue of tagged strings. AddToQueue alternates
 * plain [A] achievement entries between two popup objects, so consecutive achievements use
 * different ones. Begin waits one second, shows the black screen, hides the interface and loads
 * the first entry. NextPopup slides the current popup out to the left and loads the next one.
 * LoadPopup picks popups by tag, plays their sound and title animation, and slides the popup in
 * from the right.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupsRoot : MonoBehaviour
{
    public GameObject FinishPopup;
    public GameObject LosePopup;
    public GameObject KeyPopup;
    public GameObject AchievementPopup1;
    public GameObject AchievementPopup2;
    public GameObject BlackScreen;
    public GameObject DisableInterface;
    /// <summary>
    /// Entries carry the tags [C], [L] or [K], or [A1]/[A2] followed only by an achievement id,
    /// such as "[A1]7". The tag is removed and the rest is parsed as an integer.
    /// </summary>
    public List<String> Queue = new List<string>();
    private int _selectedId;
    private GameObject _currentPopup;
    /// <summary>
    /// Toggles on each achievement entry, so entries go to A1, then A2, then A1 again.
    /// </summary>
    private bool _achievementFirstPopupSelected = true;

    void Start()
    {
        _selectedId = 0;
    }

    void LoadPopup(string hash)
    {
        Debug.Log(hash);
        LevelController.Paused = true;
        // Each tag is checked separately. If a string holds several tags, every matching popup is
        // shown and the last match becomes _currentPopup. An entry with no known tag leaves
        // _currentPopup unchanged.
        if (hash.Contains("[C]"))
        {
            Instantiate(Resources.Load<GameObject>(SoundData.UIGameWinPopup));
            FinishPopup.SetActive(true);
            _currentPopup = FinishPopup;
        }
        if (hash.Contains("[L]"))
        {
            Instantiate(Resources.Load<GameObject>(SoundData.UIGameLosePopup));
            LosePopup.SetActive(true);
            _currentPopup = LosePopup;
        }
        if (hash.Contains("[K]"))
        {
            Instantiate(Resources.Load<GameObject>(SoundData.UIGameAchievementPopup));
            KeyPopup.SetActive(true);
            _currentPopup = KeyPopup;
        }
        if (hash.Contains("[A1]"))
        {
            Instantiate(Resources.Load<GameObject>(SoundData.UIGameAchievementPopup));
            AchievementPopup1.SetActive(true);
            AchievementPopup1.GetComponent<AchievementPopupInit>().Init(Int32.Parse(hash.Replace("[A1]", string.Empty)));
            _currentPopup = AchievementPopup1;
        }
        if (hash.Contains("[A2]"))
        {
            Instantiate(Resources.Load<GameObject>(SoundData.UIGameAchievementPopup));
            AchievementPopup2.SetActive(true);
            AchievementPopup2.GetComponent<AchievementPopupInit>().Init(Int32.Parse(hash.Replace("[A2]", string.Empty)));
            _currentPopup = AchievementPopup2;
        }

        StartCoroutine(_currentPopup.GetComponent<TitleTextAnimation>().Animate());
        TweenPosition tp = _currentPopup.GetComponent<TweenPosition>();
        tp.from = new Vector3(1000, 30);
        tp.to = new Vector3(0, 30);
        tp.delay = 0;
        // A popup shown before ends its slide out at its tween's end, so the tween starts over.
        tp.ResetToBeginning();
        tp.PlayForward();
    }

    public void AddToQueue(string s)
    {
        // A plain [A] becomes [A1] or [A2]. Tags that are already numbered do not contain "[A]"
        // and are left as they are.
        if (s.Contains("[A]"))
        {
            if (_achievementFirstPopupSelected)
            {
                _achievementFirstPopupSelected = !_achievementFirstPopupSelected;
                s = s.Replace("[A]", "[A1]");
            }
            else
            {
                _achievementFirstPopupSelected = !_achievementFirstPopupSelected;
                s = s.Replace("[A]", "[A2]");
            }
        }
        Queue.Add(s);
    }

    public IEnumerator Begin()
    {
        yield return new WaitForSeconds(1f);
        BlackScreen.SetActive(true);
        DisableInterface.SetActive(false);
        LoadPopup(Queue[_selectedId]);
    }

    public void RebuildQueueLostLevel()
    {
        // Removes every entry containing [K], wherever it sits in the queue.
        Queue.RemoveAll(s => s.Contains("[K]"));
    }

    public void NextPopup()
    {
        // The index advances before the read, so calling this while the last entry is shown reads
        // past the end of Queue.
        _selectedId++;
        TweenPosition tp = _currentPopup.GetComponent<TweenPosition>();
        tp.from = new Vector3(0, 30);
        tp.to = new Vector3(-1000, 30);
        // The outgoing popup starts moving after 0.15 seconds, while the incoming one starts at
        // once with a delay of 0.
        tp.delay = 0.15f;
        tp.ResetToBeginning();
        tp.PlayForward();
        LoadPopup(Queue[_selectedId]);
    }
}
