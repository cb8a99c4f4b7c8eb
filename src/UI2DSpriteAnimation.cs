using UnityEngine;
using System.Collections;

public class UI2DSpriteAnimation : MonoBehaviour 
{
    public Sprite[] Sprites;
    public float Delay;

    private UI2DSprite _sprite;

    private int i;
    private void OnEnable()
    {
        _sprite = GetComponent<UI2DSprite>();
        StartCoroutine(Animation());
    }
    
    /// <summary>
    /// Advances one frame per Delay seconds and restarts itself. Disabling stops the chain, and i
    /// keeps its last frame, so the next enable resumes from there.
    /// </summary>
    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(Delay);
        i++;
        if (i == Sprites.Length)
            i = 0;

        _sprite.nextSprite = Sprites[i];

        StartCoroutine(Animation());
    }
}
