/*
 * Scales this popup to fit the root's manual height: 0.8 at 580, 0.65 at 500 and 1 otherwise. The
 * scale is checked at start and again on each resume.
 */
using UnityEngine;

public class PopupScaler : MonoBehaviour 
{
    private int _oldScreenHeight;
  
	private void Start () 
    {
        ChangeScale();
	}
    private void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
            return;

        ChangeScale();
    }
    private void ChangeScale()
    {
        UIRoot root = GetComponentInParent<UIRoot>();

        // _oldScreenHeight starts at 0, so the first call applies a scale unless the height is
        // also 0.
        if (_oldScreenHeight == root.manualHeight)
            return;

        switch (root.manualHeight)
        {
            case 580:
                transform.localScale = Vector3.one * 0.8f;
                break;
            case 500:
                transform.localScale = Vector3.one * 0.65f;
                break;
            default:
                transform.localScale = Vector3.one * 1f;
                break;
        }

        _oldScreenHeight = root.manualHeight;
    }
}
