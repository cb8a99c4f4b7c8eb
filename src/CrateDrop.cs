/*
 * Plays a single landing sound for a falling crate. Entering a trigger whose name contains Water
 * or Acid plays that liquid's sound. Otherwise, the first collision with anything not tagged
 * Player plays the drop sound and spawns Particle.
 */
using UnityEngine;

public class CrateDrop : MonoBehaviour 
{
    public GameObject Particle;
    bool Activated;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (!Activated)
        {
            if (col.gameObject.name.Contains("Water"))
            {
                Instantiate(Resources.Load(SoundData.GameCrateDropWater));
                Activated = true;
            }
            if (col.gameObject.name.Contains("Acid"))
            {
                Instantiate(Resources.Load(SoundData.GameCrateDropAcid));
                Activated = true;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag != "Player" && !Activated)
        {
            Instantiate(Resources.Load(SoundData.GameCrateDrop));
            Activated = true;

            // The particle sits at the crate's x but at the height of the first contact point.
            Vector2 pos = new Vector2(transform.position.x, col.contacts[0].point.y);

            Instantiate(Particle, pos, transform.rotation);
        }
    }
}
