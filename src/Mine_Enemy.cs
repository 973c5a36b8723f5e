/*
 * Write-only properties pass level, name and icon values straight to their assigned label and
 * texture widgets.
 */
using UnityEngine;

public class Mine_Enemy : MonoBehaviour
{
    public string Lv
    {
        set { _lv.text = value; }
    }
    public string Name
    {
        set { _name.text = value; }
    }
    public string Icon
    {
        set { _icon.textureFileName = value; }
    }

    /// <summary>
    /// These fields must be set before any setter runs, because each setter writes through them.
    /// </summary>
    public UILabel _lv;
    public UILabel _name;
    public UITextureWrap _icon;
}
