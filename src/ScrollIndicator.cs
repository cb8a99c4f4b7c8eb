/*
 * Shows a zero-based id as a one-based number; for example, id 0 displays 1.
 */
using UnityEngine;

public class ScrollIndicator : MonoBehaviour
{
    public UILabel Number;
	
	public void Rebuild (int id)
	{
	    Number.text = (id + 1).ToString();
	}
}
