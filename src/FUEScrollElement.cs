/*
 * Names the partner element that FUEScrollMain slides in as this one slides out.
 */
using UnityEngine;

public class FUEScrollElement : MonoBehaviour {

    public GameObject LinkedElement;
    
}
