/*
 * Draws an on-screen EasyMode button that moves King to the object named FinishDoor on each press.
 */
using UnityEngine;

public class EasyMode : MonoBehaviour
{
    public Transform King;

    void OnGUI()
    {
        if(GUI.Button(new Rect(150, 0, 200, 50), "EasyMode"))
        {
            King.transform.position = GameObject.Find("FinishDoor").transform.position;
        }
    }
}
