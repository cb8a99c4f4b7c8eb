/*
 * Destroys any object named exactly Fire that enters this trigger.
 */
using UnityEngine;

public class BellowsTrigger : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "Fire")
        {
            Destroy(col.gameObject);
        }
    }
}
