using UnityEngine;

/// <summary>
/// The look of one tab button: the "button_on" or "button_off" sprite and the tab colours of
/// UtilForFrame on its label. A selected tab can also be locked, so clicking it again does
/// nothing.
/// </summary>
public class TabSelectedMono : MonoBehaviour
{
    public UISprite bgSprite;
    public UILabel tabLabel;
    public string onSpriteName = "button_on";
    public string offSpriteName = "button_off";

    private bool isSelected;

    void Awake()
    {
        if (null == bgSprite)
        {
            bgSprite = GetComponentInChildren(typeof(UISprite)) as UISprite;
        }
        if (null == tabLabel)
        {
            tabLabel = GetComponentInChildren(typeof(UILabel)) as UILabel;
        }
    }

    /// <summary>
    /// withLabel also colours the label; lockSelected turns the collider off while selected.
    /// </summary>
    public void Selected(bool selected, bool withLabel = true, bool lockSelected = true)
    {
        isSelected = selected;
        if (null != bgSprite)
        {
            bgSprite.spriteName = selected ? onSpriteName : offSpriteName;
        }
        if (withLabel && null != tabLabel)
        {
            tabLabel.color = selected ? Welvavex.Logic.UI.Frame.UtilForFrame.tabSelectedColor : Welvavex.Logic.UI.Frame.UtilForFrame.tabUnSelectedColor;
        }
        if (lockSelected)
        {
            Collider col = GetComponent(typeof(Collider)) as Collider;
            if (null != col)
            {
                col.enabled = !selected;
            }
        }
    }

    public bool IsSelected()
    {
        return isSelected;
    }

    /// <summary>
    /// The tab's title, or null when it has no label.
    /// </summary>
    public string GetTabText()
    {
        return null == tabLabel ? null : tabLabel.text;
    }
}
