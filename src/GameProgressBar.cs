/*
 * Moves the king and crowd markers along a 740-pixel progress bar in proportion to their x
 * positions. The scale is taken from the x of the FinishDoor object, and each marker's back bar is
 * stretched behind it.
 */
using UnityEngine;

public class GameProgressBar : MonoBehaviour
{
    public UIAnchor KingAnchor;
    public UIAnchor CrowdAnchor;
    public Transform KingBack;
    public Transform CrowdBack;
    public Transform KingTransform;
    public Transform CrowdTransform;
    private float _levelLength;
    private const float BarSize = 740;

    void Start()
    {
        _levelLength = GameObject.Find("FinishDoor").transform.position.x;
    }

    void Update()
    {
        // Example: with a level length of 1000 and x of 500, the offset is 25 + 370 = 395, clamped
        // to the range 25 to 740. The back bar's x scale is then (395 - 18) / 2 = 188.5.
        var offset = 25 + BarSize/_levelLength*KingTransform.position.x;
        offset = Mathf.Clamp(offset, 25, BarSize);
        KingAnchor.pixelOffset = new Vector2(offset, 0);
        KingBack.localScale = new Vector3((offset-18)/2, 1, 1);
        offset = 25 + BarSize / _levelLength * CrowdTransform.position.x;
        offset = Mathf.Clamp(offset, 25, BarSize);
        CrowdAnchor.pixelOffset = new Vector2(offset, 0);
        CrowdBack.localScale = new Vector3((offset - 18) / 2, 1, 1);
    }
}
