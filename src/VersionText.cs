/*
 * Shows the saved build number on this label at start, or empty text if none is saved.
 */
using UnityEngine;

public class VersionText : MonoBehaviour
{
	void Start ()
	{
	    GetComponent<UILabel>().text = SavesManager.GetString("buildNumber", string.Empty);
	}
	
	void Update ()
	{
	
	}
}
