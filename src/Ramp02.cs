/*
 * Launches the Player upward once, on first trigger entry, by setting vertical velocity to 7 and
 * keeping horizontal speed.
 */
using UnityEngine;

public class Ramp02 : MonoBehaviour
{

    private bool Active = true;


    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.name =="Player" && Active)
        {
            Debug.Log("df");
            col.GetComponent<Rigidbody2D>().velocity = new Vector2(col.GetComponent<Rigidbody2D>().velocity.x, 7);
            Active = false;
        }
    }
}
