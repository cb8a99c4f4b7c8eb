/*
 * Loops sprite frames for a carousel button, advancing only while its MenuScrollButton is in front
 * slot 0. Side buttons hold their frame but still check at every interval.
 */
using UnityEngine;
using System.Collections;

public class ScrollButtonAnimation : MonoBehaviour
{
    public Sprite[] Sprites;
    private UI2DSprite _sprite;
    public float Time = 0.05f;
    int _frame;

    void Start()
    {
    }

    void OnEnable()
    {
        _sprite = GetComponent<UI2DSprite>();
        StartCoroutine(Animation());

    }

    public IEnumerator Animation()
    {
        yield return new WaitForSeconds(Time);
        if (GetComponent<MenuScrollButton>().CurrentPosition == 0)
        {
            _frame++;
            if (_frame == Sprites.Length)
            {
                _frame = 0;
            }
            _sprite.nextSprite = Sprites[_frame];
        }
        StartCoroutine(Animation());
    }
}
