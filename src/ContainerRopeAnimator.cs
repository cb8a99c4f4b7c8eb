/*
 * Steps a UI2DSprite through the Sprites array, one frame per Delay, with each Animate run
 * restarting itself until the summed delays pass AnimationTime. Start must cache the sprite before
 * Animate is started as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ContainerRopeAnimator : MonoBehaviour
{
    public Sprite[] Sprites;
    public float Delay = 0.1f;
    public float AnimationTime = 1f;

    private int _frame;
    private float _currentTime;
    private UI2DSprite _sprite;
    // Start is called before the first frame update
    void Start()
    {
        _sprite = GetComponent<UI2DSprite>();
    }

    public IEnumerator Animate()
    {
        yield return new WaitForSeconds(Delay);
        _frame++;
        // Wraps to frame 0, so the first step shows Sprites[1].
        if (_frame == Sprites.Length)
        {
            _frame = 0;
        }
        _sprite.nextSprite = Sprites[_frame];
        _currentTime += Delay;
        if (_currentTime <= AnimationTime)
        {
            StartCoroutine(Animate());
        }
        else
        {
            // Reset so the next Animate call runs a full AnimationTime again; _frame is kept.
            _currentTime = 0;
        }
    }
}
