using UnityEngine;

/// <summary>
/// The Escape key, which is the Android back button, returns to the season select view and hides
/// this level select view.
/// </summary>
public class LevelSelectBackAndroidButton : MonoBehaviour
{
    public GameObject SeasonSelectView;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SeasonSelectView.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
