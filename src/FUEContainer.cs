/*
 * Holds the image and backdrop objects that ShowFUE looks up by the name FUEContainer.
 */
using UnityEngine;

public class FUEContainer : MonoBehaviour {

    public GameObject FueImage;
    public GameObject FueBack;
}
