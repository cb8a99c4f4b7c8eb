/*
 * Shows the login button, or the logout, achievements and leaderboard buttons, according to
 * PlayServicesController.IsLoggedIn. All four are hidden in Awake until Start sets them. The
 * achievements and leaderboard handlers open the Social UI when logged in; otherwise they switch
 * back to the logged-out layout.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GooglePlayButtonsPanel : MonoBehaviour
{
    public GameObject loginButton;
    public GameObject logoutButton;
    public GameObject achievementsButton;
    public GameObject leaderboardButton;

    void Awake()
    {
        loginButton.SetActive(false);
        logoutButton.SetActive(false);
        achievementsButton.SetActive(false);
        leaderboardButton.SetActive(false);
    }

    void Start()
    {
        UpdateButtons(PlayServicesController.IsLoggedIn);
    }

    /// <summary>
    /// When isLogin is true, logout, achievements and leaderboard are shown and login is hidden.
    /// When it is false, the reverse applies.
    /// </summary>
    private void UpdateButtons(bool isLogin)
    {
        loginButton.SetActive(!isLogin);
        logoutButton.SetActive(isLogin);
        achievementsButton.SetActive(isLogin);
        leaderboardButton.SetActive(isLogin);
    }
    public void OnachievementsButtonClick()
    {
         if (PlayServicesController.IsLoggedIn)
         {
             Social.Active.ShowAchievementsUI();
         }
         else
         {
            UpdateButtons(false);
         }
    }
    public void OnLeaderboardButtonClick()
    {
         if (PlayServicesController.IsLoggedIn)
         {
             Social.Active.ShowLeaderboardUI();
         }
         else
         {
             UpdateButtons(false);
         }
    }

    public void OnLoginButtonClick()
    {
        Debug.Log("On Gp Button Click");
       // UpdateButtons is passed as the callback, so the buttons change only when
       // PlayServicesController invokes it with the login result.
       PlayServicesController.Login(false, UpdateButtons);
    }

    public void OnLogOutButtonClick()
    {
       PlayServicesController.LogOut();
       // The buttons switch to the logged-out layout right away, without waiting on LogOut.
       UpdateButtons(false);
    }
}
