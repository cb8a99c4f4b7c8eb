using UnityEngine;
using System.Collections;

public class UI2DSpriteAnimation : MonoBehaviour 
{
    public Sprite[] Sprites;
    public float Delay;

    private UI2DSprite _sprite;

    private int _frame;
    private void OnEnable()
    {
        _sprite = GetComponent<UI2DSprite>();
        StartCoroutine(Animation());
    }
    
    /// <summary>
    /// Advances one frame per Delay seconds and restarts itself. Disabling stops the chain, and
    /// _frame keeps its last value, so the next enable resumes from there.
    /// </summary>
    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(Delay);
        _frame++;
        if (_frame == Sprites.Length)
            _frame = 0;

        _sprite.nextSprite = Sprites[_frame];

        StartCoroutine(Animation());
    }
}
