using UnityEngine;

/// <summary>
/// Shows the localized text of Key, a %NAME% token, on the UILabel beside it in the chosen language.
/// </summary>
public class TextLoad : MonoBehaviour
{
    public string Key;

    void OnEnable()
    {
        Switch();
    }

    public void Switch()
    {
        GetComponent<UILabel>().text = TextData.Data[Key + "_" + GameController.OptLangId];
    }
}
