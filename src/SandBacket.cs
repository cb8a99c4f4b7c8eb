/*
 * When an object named Tar or Fire enters the trigger, destroys both that object and this one.
 */
using UnityEngine;

public class SandBacket : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "Tar" || col.gameObject.name == "Fire")
        {
            Destroy(col.gameObject);
            Destroy(gameObject);
        }
    }
}
