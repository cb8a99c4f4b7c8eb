/*
 * Loops the king's sprite frames at a fixed interval. Every frame it also passes the slots of the
 * first and last carousel buttons to the animator as FirstPos and LastPos.
 */
using UnityEngine;
using System.Collections;

public class MenuAnimatedKing : MonoBehaviour
{
    public Sprite[] Sprites;
    public MenuScrollButton FirstButton;
    public MenuScrollButton LastButton;
    private UI2DSprite _sprite;
    public float Time = 0.05f;
    int _frame;
    private Animator _anim;

    void OnEnable()
    {
        _sprite = GetComponent<UI2DSprite>();
        StartCoroutine(Animation());
        _anim = GetComponent<Animator>();

    }

    public IEnumerator Animation()
    {
        yield return new WaitForSeconds(Time);
        _frame++;
        // After the last sprite, the frame wraps back to 0.
        if (_frame == Sprites.Length)
        {
            _frame = 0;
        }
        _sprite.nextSprite = Sprites[_frame];
        StartCoroutine(Animation());
    }

    void Update()
    {
        _anim.SetInteger("FirstPos", FirstButton.CurrentPosition);
        _anim.SetInteger("LastPos", LastButton.CurrentPosition);
    }
}
