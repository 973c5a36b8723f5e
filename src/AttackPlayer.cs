using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Anim;

/// <summary>
/// Sits on a role model that attacks with a weapon: weaponSrc is where its missiles start, and
/// the skill animation event reaches onAnimEventCb through ReceiveAnimEvent.
/// </summary>
public class AttackPlayer : MonoBehaviour
{
    public Transform weaponSrc;
    public bool IgnoreAnimRootAnimEvent = false;
    public float skillAnimTime = 0f;
    public Void_Void onAnimEventCb;

    /// <summary>
    /// The callback is used once; the skill sets it again for its next animation.
    /// </summary>
    public void ReceiveAnimEvent(EPlayAnimType eType)
    {
        Void_Void cb = onAnimEventCb;
        onAnimEventCb = null;
        if (null != cb)
        {
            cb();
        }
    }
}
