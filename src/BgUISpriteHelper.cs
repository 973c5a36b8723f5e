/// 用于 卡牌 选中特效时，背景颜色随品阶变化的显示。
/// 随着品阶调整背景颜色
/// 

using System;
using UnityEngine;
using Welvavex.Logic.Role;
using CoDef = Welvavex.Logic.Role.CoDef;

[RequireComponent(typeof(UISprite))]
public class BgUISpriteHelper : MonoBehaviour
{
    private UISprite bgSprite;

    /// <summary>
    /// The name at index i is used for the quality whose integer value is i + 1.
    /// </summary>
    public string[] spriteNames = "ui_icon_equip_bottom_white,ui_icon_equip_bottom_green,ui_icon_equip_bottom_blue,ui_icon_frame_blue_under".Split(',');

    public CoDef.EQuality quality = CoDef.EQuality.eWhite;
    private CoDef.EQuality lastQua = CoDef.EQuality.eMax;

    void Awake()
    {
        this.bgSprite = base.gameObject.GetComponent(typeof(UISprite)) as UISprite;
        FreshSprite();
    }

    public void SetQuality(CoDef.EQuality aQua)
    {
        // Setting the same quality again skips the sprite refresh.
        if (quality == aQua)
        {
            return;
        }
        quality = aQua;
        FreshSprite();
    }

    private void FreshSprite()
    {
        // Quality value 1 selects spriteNames[0], and value 3 selects spriteNames[2].
        int i = (int)quality - 1;
        if(null == spriteNames || i >= spriteNames.Length)
        {
            return;
        }
        if(null == bgSprite)
        {
            return;
        }
        bgSprite.spriteName = this.spriteNames[i];

    }
}
