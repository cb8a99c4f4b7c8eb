/*
 * Hides this button's parent object when clicked.
 */
using UnityEngine;

public class JailInfoClose : MonoBehaviour {

    void OnClick()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
