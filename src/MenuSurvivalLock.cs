/*
 * Shows a lock image over its parent button for three seconds. On enable it hides the parent's
 * sprite and Text label and then keeps its own depth 40 above the parent each frame. When it
 * deactivates itself, OnDisable restores both.
 */
using System.Collections;
using UnityEngine;

public class MenuSurvivalLock : MonoBehaviour
{
    private UI2DSprite _parentTexture;
    private UITexture _thisTexture;

    void OnEnable()
    {
        _parentTexture = transform.parent.GetComponent<UI2DSprite>();
        _parentTexture.enabled = false;
        _parentTexture.transform.Find("Text").gameObject.GetComponent<UILabel>().enabled = false;
        _thisTexture = GetComponent<UITexture>();
        StartCoroutine(Hide());
    }

    void OnDisable()
    {
        _parentTexture.enabled = true;
        _parentTexture.transform.Find("Text").gameObject.GetComponent<UILabel>().enabled = true;
    }

    void Update()
    {
        _thisTexture.depth = _parentTexture.depth + 40;
    }
    
    IEnumerator Hide()
    {
        yield return new WaitForSeconds(3f);
        gameObject.SetActive(false);
    }
}
