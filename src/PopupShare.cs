/*
 * Data holder pairing a Type string with an image widget, with no behaviour of its own.
 */
using UnityEngine;

public class PopupShare: MonoBehaviour
{
    public string Type;
    public UITexture Image;
}
