/*
 * While the jail view is active, the main music's pitch is held at 0, and it is restored to 1 when
 * the view is disabled. Escape returns to HallOfFameView.
 */
using UnityEngine;

public class JailInit : MonoBehaviour {

    public GameObject HallOfFameView;
    public AudioSource MainMusic;

    void OnEnable()
    {
        MainMusic.pitch = 0f;
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            HallOfFameView.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        MainMusic.pitch = 1f;
    }
}
