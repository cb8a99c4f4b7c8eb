/*
 * Drives a chasing body rightward at a speed that grows each frame up to the player's MaxSpeed,
 * and kills the player when it touches them.
 */
using UnityEngine;

public class Crowd : MonoBehaviour
{
    public Transform King;
    public bool Stopped;

    private float _speed;
    private bool _connectedToPlayer;

    void Start()
    {
        transform.position = new Vector3(-8f, 0f);
        Stopped = false;
        _speed = King.GetComponent<PlayerController>().Speed;
    }

    void Update()
    {

        // Coming within 1.5 units sets the player's CrowdAchievement flag on every frame it stays
        // that close, even if no contact follows.
        if (Vector3.Distance(transform.position, King.position) < 1.5f)
        {
            King.GetComponent<PlayerController>().CrowdAchievement = true;
        }
        if (!Stopped)
        {
            // Speed grows by deltaTime divided by the player's AccelerationFactor, scaled by 0.85;
            // with a factor of 2 at 60 fps that adds about 0.0071 per frame.
            _speed += Time.deltaTime / King.GetComponent<PlayerController>().AccelerationFactor * 0.85f;
            _speed = Mathf.Clamp(_speed, 0, King.GetComponent<PlayerController>().MaxSpeed);
        }
        else
        {
            _speed = 0;
        }
        GetComponent<Rigidbody2D>().velocity = new Vector2(_speed, 0f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "Player")
        {
            // Once Stopped is true, Update holds the speed at zero from then on.
            Stopped = true;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            col.gameObject.GetComponent<PlayerController>().KillPlayer("Crowd");
            _connectedToPlayer = true;
        }
    }
}
