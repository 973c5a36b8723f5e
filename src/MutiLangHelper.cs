using UnityEngine;

/// <summary>
/// Sets the text of the label it sits on (text already in the current language).
/// </summary>
[RequireComponent(typeof(UILabel))]
public class MutiLangHelper : MonoBehaviour
{
    public void SetText(string text)
    {
        UILabel label = GetComponent(typeof(UILabel)) as UILabel;
        if (null != label)
        {
            label.text = text;
        }
    }
}
