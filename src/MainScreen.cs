/*
 * Runs the main menu. On each enable it hides the user name, logs a page view, starts the
 * recurring flash and makes sure the menu music is playing. Escape moves from the menu to the exit
 * popup, from the popup back to the menu, and from credits back to the menu.
 */
using UnityEngine;
using System.Collections;

public class MainScreen : MonoBehaviour
{
    public Transform FlashPositions;
    public GameObject FlashParticle;
    public AudioSource MainMusic;
    public GameObject ExitPopupView;
    public GameObject MenuView;
    public GameObject CreditsView;
    public UILabel UserName;
     
	void OnEnable()
    {
        UserName.gameObject.SetActive(false);
        ArenaPlug.TrackPageView("runningking/main_menu");
        StartCoroutine(Flash());
        // The first check covers a source with no clip. The second restarts only when another
        // track is loaded, so the menu tune continues instead of restarting on every return.
        if (!MainMusic.clip)
        {
            MainMusic.clip = Resources.Load<AudioClip>("Sound/Music/menu");
            MainMusic.Play();
        }
        if(MainMusic.clip.name != "menu")
        {
            MainMusic.clip = Resources.Load<AudioClip>("Sound/Music/menu");
            MainMusic.Play();
        }
    }

    void Update()
    {

        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MenuView.activeSelf)
            {
                
                ExitPopupView.SetActive(true);
                MenuView.SetActive(false);
            }
            else if (ExitPopupView.activeSelf)
            {

                ExitPopupView.SetActive(false);
                MenuView.SetActive(true);
                // Restores the volume that the exit popup set to 0 when it was enabled.
                MainMusic.volume = 1f;
            }
            else if (CreditsView.activeSelf)
            {

                CreditsView.SetActive(false);
                MenuView.SetActive(true);
            }
        }
    }

    IEnumerator Flash()
    {
        // Each pass waits 1 to 2 seconds, spawns the particle at a random child of FlashPositions
        // and starts a new pass. Flashes continue until the object is disabled, which stops its
        // coroutines.
        yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));

        Instantiate(FlashParticle, FlashPositions.GetChild(UnityEngine.Random.Range(0, FlashPositions.childCount)).position, transform.rotation);

        StartCoroutine(Flash());
    }
}
