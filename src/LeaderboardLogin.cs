/*
 * Button that forwards each click to the leaderboard screen's Login.
 */
using UnityEngine;

public class LeaderboardLogin : MonoBehaviour
{

    public LeaderboardMain Lm;

    void OnClick()
    {
        Lm.Login();
    }
}
