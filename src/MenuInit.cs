/*
 * On menu scene start, forces a garbage collection and unloads unused assets. It then activates
 * the one view named by GameController.LoadMenuState; an unknown state activates nothing.
 */
using UnityEngine;

public class MenuInit : MonoBehaviour
{
    public GameObject Main;
    public GameObject SeasonSelect;
    public GameObject Season1;
    public GameObject Season2;

    public GameObject Survival;

    void Start ()
    {
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        switch (GameController.LoadMenuState)
        {
            case "Main":
                Main.SetActive(true);
                break;
            case "SeasonSelect":
                SeasonSelect.SetActive(true);
                break;
            case "Season1":
                Season1.SetActive(true);
                break;
            case "Season2":
                Season2.SetActive(true);
                break;
            case "Survival":
                Survival.SetActive(true);
                break;
        }
	}
}
