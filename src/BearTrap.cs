/*
 * Runs a bear trap that kills the player or smashes an environment object the first time either
 * touches it, then disarms itself. Start arms it, and OnBecameVisible plays a two-flash effect
 * while it is armed. OnTriggerEnter2D acts on the collider's tag. Both trigger paths end in
 * Deactivate, which plays the closed animation, sinks the trap and clears Activated so later
 * contacts do nothing.
 */
using UnityEngine;
using System.Collections;

public class BearTrap : MonoBehaviour 
{
   public bool Activated;
    Animator anim;

    void OnBecameVisible()
    {
        StartCoroutine(Flash());
    }

    IEnumerator Flash()
    {
        if (Activated)
        {
            yield return new WaitForSeconds(0.25f);
            Instantiate(Resources.Load("Particles/Flash"), transform.position + new Vector3(-0.375f, -0.1f), transform.rotation);
            yield return new WaitForSeconds(0.25f);
            Instantiate(Resources.Load("Particles/Flash"), transform.position + new Vector3(0.32f, -0.1f), transform.rotation);
        }
    }

	void Start () 
    {
        anim = GetComponent<Animator>();
        Activated = true;
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        switch (col.gameObject.tag)
        {
            case "Player":
                // Only an object named Player springs the trap; other objects tagged Player pass
                // through.
                if (Activated && col.gameObject.name == "Player")
                {
                    col.gameObject.GetComponent<PlayerController>().KillPlayer("BearTrap");
                    Deactivate();
                }
                break;

            case "Environment":
                if (Activated)
                {
                    AchievementController.AddProgress(1, 1);
                    // Only a child named Collider springs the trap. Its parent's name picks the
                    // sound and the crash particle, and that parent is what gets destroyed.
                    if (col.gameObject.name == "Collider")
                    {
                        switch (col.transform.parent.name)
                        {
                            case "Rock":
                                Instantiate(Resources.Load<GameObject>(SoundData.GameRockDestroySound), transform.position, transform.rotation);
                                break;
                            case "Jar":
                                Instantiate(Resources.Load<GameObject>(SoundData.GameJarDestroySound), transform.position, transform.rotation);
                                break;

                            default:
                                Instantiate(Resources.Load<GameObject>(SoundData.GameVegetableDestroySound), transform.position, transform.rotation);
                                break;
                        }

                        // If the parent carries a drag trail, the object named DragTrail is
                        // detached first so it is not destroyed along with the parent.
                        if (col.transform.parent.Find("DragTrail"))
                            GameObject.Find("DragTrail").transform.parent = null;

                        Deactivate();
                        Instantiate(Resources.Load<GameObject>(SoundData.GameBeartrapActivate), transform.position, transform.rotation);
                        Destroy(col.transform.parent.gameObject);
                        // The parent's name is read after Destroy was called; Unity destroys
                        // objects at the end of the frame, so the name is still readable here.
                        Instantiate(Resources.Load("Particles/CrashObjects/" + col.transform.parent.name), transform.position, transform.rotation);
                    }
                }
                break;
        }

    }

    void Deactivate()
    {
        anim.SetBool("Activated", true);
        iTween.MoveBy(gameObject, iTween.Hash("y", -0.1f, "time", 0.5f));
        Activated = false;
    }
}
