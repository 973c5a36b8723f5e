using UnityEngine;
using Welvavex.Logic.UI.Frame;
using EQuality = Welvavex.Logic.Role.CoDef.EQuality;

/// <summary>
/// Colours a card's under sprite by the card's quality (UtilForFrame's card background colours),
/// and gives it the sprite of the card's shape: 1 rectangle, 2 square, 3 round.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class CardUnderColorMono : MonoBehaviour
{
    /// <summary>
    /// Sprite per shape, shapeSprites[type - 1]; an empty name keeps the sprite as it is.
    /// </summary>
    public string[] shapeSprites = new string[0];

    public void SetUnderColor(int quality, int type)
    {
        UISprite under = GetComponent(typeof(UISprite)) as UISprite;
        if (null == under)
        {
            return;
        }
        if (quality >= (int)EQuality.eWhite && quality - 1 < UtilForFrame.btnBackGroundColor.Length)
        {
            under.color = UtilForFrame.GetBtnBGColorByQuality((EQuality)quality);
        }
        if (type >= 1 && type <= shapeSprites.Length && !string.IsNullOrEmpty(shapeSprites[type - 1]))
        {
            under.spriteName = shapeSprites[type - 1];
        }
    }
}
