/*
 * Shows a reward box. A label holds the star count, exactly one of three state objects is active
 * according to EOpenState's integer value, and Show turns the sprites and the collider on or off
 * together.
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;

public class BoxStateMono : MonoBehaviour
{
    public BoxCollider boxCollider;
    public UILabel StarNum;
    public UIWidget[] sprites;
    public GameObject[] boxStates;

    /// <summary>
    /// boxType is accepted but not used here.
    /// </summary>
    public void SetInfo(int starNum, EOpenState state, EBoxType boxType)
    {
        StarNum.text = starNum.ToString();
        SetOpenState(state);
    }

    public void Show(bool show)
    {
        // With no sprites, it asserts and returns without touching the collider.
        if (null == sprites || 0 >= sprites.Length)
        {
            Logger.Assert(false, " no sprite for show! ");
            return;
        }
        for(int i=0, len=sprites.Length; i<len; ++i)
        {
            if(null == sprites[i])
            {
                continue;
            }
            sprites[i].enabled = show;
        }
        if(null != boxCollider)
        {
            boxCollider.enabled = show;
        }
    }

    private void SetOpenState(EOpenState state)
    {
        // Exactly three state objects are required; a state with integer value 1 activates
        // boxStates[1] and hides the other two.
        if (null == boxStates || 0 >= boxStates.Length || boxStates.Length != 3)
        {
            Logger.Assert(false, " boxState is null! ");
            return;
        }

        for (int i = 0, len = boxStates.Length; i < len; ++i)
        {
            if (i == (int)state)
            {
                boxStates[i].SetActiveRecursively(true);
            }
            else
            {
                boxStates[i].SetActiveRecursively(false);
            }
        }
    }

}
