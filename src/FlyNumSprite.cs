/*
 * Shows a number or word as a row of sprites, each named by a per-type prefix plus one character.
 * SetText(str, fType) picks the prefix, the scale and the alignment anchor for the type and
 * length, then fills the sprites and hides the rest. posLocs holds one anchor per string length,
 * and numSprites holds the character slots.
 */
using Welvavex.Base.Util;
using UnityEngine;

/// <summary>
///  飘字class
/// </summary>
public class FlyNumSprite : MonoBehaviour
{
    /// <summary>
    /// 字符是从左到右依次在如下list添加的
    /// </summary>
    public UISprite[] numSprites;
    public Transform[] posLocs;
    public GameObject childRoot;
    private string curStrPrefix;

    public Vector3 childRootScale = Vector3.one;
    public Vector3 childRootScale_SC3 = Vector3.one;

    /// <summary>
    /// 因为不同的飘字，NGUIText.Alignment中心不在图片的几何中心，所以需要这个偏移值
    /// </summary>
    public Vector3 childRootOffset = Vector3.zero;
    public Vector3 childRootOffset_SC3 = Vector3.zero;

    /// <summary>
    /// The order matters: MoveToAlignCenter sets the world position outright, and
    /// SetChildRootPosOffset then adds the type's offset to it. Run the other way round, the offset
    /// would be overwritten; skipping the move would let offsets pile up over calls.
    /// </summary>
    public void SetText(string str, EFlyType fType)
    {
        curStrPrefix = GetStrPrefixByFlyType(fType);
        SetScale(fType);
        MoveToAlignCenter(str);
        SetChildRootPosOffset(fType);
        SetText(str);
    }

    /// <summary>
    /// eSC2 and eSC5 share one prefix and eSC3 has none, so eSC3 names sprites by the bare
    /// characters. An unknown type asserts and also yields an empty prefix.
    /// </summary>
    public string GetStrPrefixByFlyType(EFlyType fType)
    {
        string strPrefix = string.Empty;
        switch (fType)
        {
            case EFlyType.eSC1:
                strPrefix = "r";
                break;
            case EFlyType.eSC2:
                strPrefix = "g";
                break;
            case EFlyType.eSC3:
                break;
            case EFlyType.eSC4:
                strPrefix = "b";
                break;
            case EFlyType.eSC5:
                strPrefix = "g";
                break;
            default:
                Logger.Assert(false, " EFlyType:" + fType.ToString() + " not found! ");
                break;
        }
        return strPrefix;
    }

    private void MoveToAlignCenter(string str)
    {
        // Uses the anchor for the shown length, capped at the last anchor: with 5 anchors, "123"
        // picks posLocs[2] and "1234567" picks posLocs[4].
        int posCount = posLocs.Length;
        posCount = posCount > str.Length ? str.Length : posCount;
        // An empty string or no anchors asserts and leaves the position unchanged.
        if(posCount <= 0)
        {
            Logger.Assert(false, "FlyNumSprite MoveToAlignCenter Str.length:0");
            return;
        }
        childRoot.transform.position = posLocs[posCount - 1].position;
    }

    /// <summary>
    /// 给字符赋值
    /// </summary>
    /// <param name="curNum"></param>
    public void SetText(string curNum)
    {
        char[] arrCurNum = curNum.ToCharArray();
        int count = arrCurNum.Length - 1;
        int i = 0;
        GameObject spriteGo = null;
        // Characters fill slots from the end: for "123", count is 2, so '1' goes to numSprites[2],
        // '2' to [1] and '3' to [0].
        while (i <= count)
        {
            char c = arrCurNum[i];
            int index = count - i;
            // The first index is the largest, so a string longer than numSprites breaks at once
            // with i still 0, and the loop below then hides every sprite.
            if (index >= numSprites.Length)
            {
                break;
            }
            spriteGo = numSprites[count - i].gameObject;
            if (!spriteGo.active)
            {
                spriteGo.SetActiveRecursively(true);
            }
            numSprites[count - i].spriteName = curStrPrefix + c.ToString();
            ++i;
        }
        // 不用的sprite，隐藏之
        count = numSprites.Length;
        // On leaving the first loop i equals the string length, which is the first slot the string
        // did not use.
        while (i < count)
        {
            numSprites[i].gameObject.SetActiveRecursively(false);
            ++i;
        }
    }

    public void SetScale(EFlyType eFlyType)
    {
        // eSC3 and eSC5 share the _SC3 scale and offset; every other type uses the plain fields.
        if(eFlyType != EFlyType.eSC3 && eFlyType != EFlyType.eSC5)
        {
            childRoot.transform.localScale = childRootScale;
        }
        else
        {
            childRoot.transform.localScale = childRootScale_SC3;
        }
    }

    public void SetChildRootPosOffset(EFlyType eFlyType)
    {
        if (eFlyType != EFlyType.eSC3 && eFlyType != EFlyType.eSC5)
        {
            childRoot.transform.localPosition += childRootOffset;
        }
        else
        {
            childRoot.transform.localPosition += childRootOffset_SC3;
        }
    }
}
