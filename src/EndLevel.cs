/*
 * Ends the level once, when the object named Player first enters this trigger. The door turns to
 * 90 degrees on y, a door sound prefab chosen by the level name is spawned, and the player's
 * Finish coroutine is started with this transform.
 */
using System;
using UnityEngine;


public class EndLevel : MonoBehaviour {
    private bool _active = true;

    void OnTriggerEnter2D(Collider2D col)
    {
        if(_active)
        {
            if(col.gameObject.name == "Player")
            {
                _active = false;
                iTween.RotateTo(gameObject, iTween.Hash("y",90f,"time",1f,"easetype","easeOutBounce"));
               
                // The text before the first dash picks the sound, so "2-5" spawns the second door
                // sound and any other prefix spawns none.
                switch(GameController.LoadLevelName.Split('-')[0])
                {
                    case "1":
                        Instantiate(Resources.Load<GameObject>(SoundData.GameFinishDoor1),gameObject.transform.position,gameObject.transform.rotation);
                        break;
                    case "2":
                        Instantiate(Resources.Load<GameObject>(SoundData.GameFinishDoor2),gameObject.transform.position,gameObject.transform.rotation);
                        break;
                   
                }
                StartCoroutine(col.gameObject.GetComponent<PlayerController>().Finish(transform));

            }
        }
    }
}
