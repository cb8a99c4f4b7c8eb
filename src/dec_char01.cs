/*
 * The first time an object named Player enters its trigger, plays the character sound, adds a
 * Rigidbody2D so physics takes over, and sets the Active animator flag.
 */
using UnityEngine;

public class dec_char01 : MonoBehaviour
{
    Animator anim;

    bool Activated;
	
	void Start ()
    {
        anim = GetComponent<Animator>();
	}
	
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "Player" && !Activated)
        {
            Instantiate(Resources.Load<GameObject>(SoundData.GameDecorationCharacter01), transform.position, transform.rotation);
            Activated = true;
            gameObject.AddComponent<Rigidbody2D>();
            anim.SetBool("Active", true);
        }
    }
}
