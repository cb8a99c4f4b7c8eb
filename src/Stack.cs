/*
 * Works as a one-shot bounce for the Player: it spawns a sound and a straw burst, marks the
 * parent's Animator Deactivated, sets vertical velocity to 2.32 and clears DieOnLanding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stack : MonoBehaviour {
    private Animator _anim;

    private bool _active = true;

    void Start()
    {
        // The Animator sits on the parent, so this object needs a parent that has one.
        _anim =transform.parent.gameObject.GetComponent<Animator>();
    }

   


    void OnTriggerEnter2D (Collider2D col)
    {
        if(col.gameObject.name =="Player" && _active)
        {
            Instantiate(Resources.Load<GameObject>(SoundData.GameStrawJump),transform.position,transform.rotation);
            Instantiate(Resources.Load("Particles/StrawBurst"),transform.position,transform.rotation);
            _anim.SetBool("Deactivated",true);
            col.GetComponent<Rigidbody2D>().velocity= new Vector2(col.GetComponent<Rigidbody2D>().velocity.x,2.32f);
            col.GetComponent<PlayerController>().DieOnLanding = false;
            _active = false;
        }
    }
}
