/*
 * Shows the life count and, below five lives, a countdown to the next life. The add button is
 * enabled only at exactly zero lives. The panel refreshes on every lives-changed event, and the
 * add button opens the lives popup.
 */
using UnityEngine;
using System;

public class UILivesPanel : MonoBehaviour
{
    public UITexture cupImage;

    public UILabel LivesCount;

    public UILabel RepairTime;

    public UIButton AddButton;

    public GameObject RepairContainer;    

    void Start()
    {
        LivesManager.LivesChanged.AddListener(UpdateLives);
        UpdateLives();
    }

    void Update()
    {
        if (RepairContainer)
        {
            var remains = TimeSpan.FromSeconds(LivesManager.TimeToNextLife);

            // Formats the remaining seconds as mm:ss; for example, 125 gives 02:05. Whole hours
            // are not shown.
            RepairTime.text = string.Format("{0:D2}:{1:D2}", remains.Minutes, remains.Seconds);            
        }
    }

    public void OnAddLivesButtonClick()
    {
        UIGetLivesPopup.Show("lives_panel");
    }

    void UpdateLives()
    {
        LivesCount.text = LivesManager.Instance.Lives.ToString();

        RepairContainer.SetActive(LivesManager.Instance.Lives < 5);

        AddButton.isEnabled = (LivesManager.Instance.Lives == 0);
    }

    void OnDestroy()
    {
        LivesManager.LivesChanged.RemoveListener(UpdateLives);
    }
}
