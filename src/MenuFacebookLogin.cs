/*
 * Login toggle: a click logs in through ArenaPlug when logged out and otherwise runs its logout
 * coroutine.
 */
using UnityEngine;

public class MenuFacebookLogin : MonoBehaviour {

    public UITexture Texture;
    public Texture2D on;
    public Texture2D off;

    void OnClick()
    {
        if (!ArenaPlug.IsLoggedIn)
        {
            ArenaPlug.ArenaLogin();
        }
        else
        {
            StartCoroutine(ArenaPlug.ArenaLogout());
        }

    }

    void Update()
    {
        // Polled every frame, so the icon follows IsLoggedIn whenever the login state changes.
        Texture.mainTexture = !ArenaPlug.IsLoggedIn ? off : on;
    }

}
