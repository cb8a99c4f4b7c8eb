/*
 * While the mouse is held on the fan, pushes an object named Player that stays in its trigger
 * within 2.5 units. The force is the unnormalized vector from the fan to Direction times Power.
 */
using UnityEngine;

public class Fan : MonoBehaviour 
{
    public float Power;

    public Transform Direction;

    bool Active;

    void OnMouseDown()
    {
        Active = true;
    }

    void OnMouseUp()
    {
        Active = false;
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.name == "Player" && Vector3.Distance(col.transform.position, transform.position) < 2.5f && Active)
        {
            Debug.DrawLine(col.transform.position, transform.position, Color.red);
            Debug.Log("Stay");
            col.GetComponent<Rigidbody2D>().AddForce(((Direction.position - transform.position) * Power));
        }
    }
}
