/*
 * Drives the TrailWater on Pump every frame. Emission follows Activated, which is on from the
 * start in the Editor scene and is toggled by clicks elsewhere. The start force points from this
 * object toward Pump with length Power.
 */
using UnityEngine;

public class WaterPump : MonoBehaviour
{
    public GameObject Pump;
    public float Power;
    TrailWater _trailWater;

    public bool Activated;

    void Start()
    {
        _trailWater = Pump.GetComponent<TrailWater>();
        if (Application.loadedLevelName == "Editor")
        {
            Activated = true;
        }
    }

    void OnMouseDown()
    {
        if (Application.loadedLevelName != "Editor")
        {
            Activated = !Activated;
        }
    }

    void Update()
    {
        _trailWater.Emission = Activated;
        _trailWater.StartForce = ((Pump.transform.position - transform.position).normalized * Power);
    }
}
