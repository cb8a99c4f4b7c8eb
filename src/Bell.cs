/*
 * Rings a bell when hit during play: it gets a random sideways push, plays its sound and
 * animation, and calls Die on every child named Death of the obstacles container that lies within
 * twice Range. Start picks that container: the scene object Obstacles in the Level scene, the
 * bell's grandparent elsewhere. Ready blocks a new ring for the two seconds the coroutine waits.
 */
using UnityEngine;
using System.Collections;

public class Bell : MonoBehaviour
{
    public float Range;
    public float Power;
    Transform Obstacles;

    Animator anim;
    bool Ready = true;
    
    void Start()
    {
        anim = GetComponent<Animator>();
        if (Application.loadedLevelName == "Level")
        {
            Obstacles = GameObject.Find("Obstacles").transform;
        }
        else
        {
            Obstacles = transform.parent.parent;
        }
    }

    IEnumerator Ring()
    {
        Ready = false;
        Instantiate(Resources.Load<GameObject>(SoundData.GameBell), transform.position, transform.rotation);
        anim.SetBool("Activated", true);

        foreach (Transform o in Obstacles)
        {
            float dist = Vector3.Distance(transform.position, o.position);
            if (dist < Range * 2 && o.name == "Death")
            {
                o.GetComponent<Death>().Die();
            }
        }

        yield return new WaitForSeconds(2);
        anim.SetBool("Activated", false);
        Ready = true;
    }

    public void RaycastHit()
    {
        if (LevelController.IsPlaying && !LevelController.Paused && Ready)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-100f, 100f), 0));   
            StartCoroutine(Ring());
        }
    }
}
