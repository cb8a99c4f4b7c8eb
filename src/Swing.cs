/*
 * Outside the Editor scene, removes the parent's BoxCollider2D and pins this object to its start
 * position every frame. In the Editor scene it makes its own Rigidbody2D kinematic and adds a
 * kinematic one to the parent.
 */
using UnityEngine;

public class Swing : MonoBehaviour
{
    Vector3 pos;

    void Start()
    {
        if (Application.loadedLevelName == "Editor")
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
            transform.parent.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        }
        else
        {
            Destroy(transform.parent.gameObject.GetComponent<BoxCollider2D>());
        }
        pos = transform.position;
    }

    void Update()
    {
        if (Application.loadedLevelName != "Editor")
        {
            transform.position = pos;
        }

    }
}
