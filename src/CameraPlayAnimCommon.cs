/*
 * Plays the named clip on the inherited animation component when a camera animation begins, and
 * does nothing if that component is null.
 */
using UnityEngine;
using Welvavex.Logic.CoDef;
using Welvavex.Base.Db;

public class CameraPlayAnimCommon : CameraAnimTrigger
{
    public override void BeginCameraAnim(GameObject camRoot, string animName)
    {
        if (null == animation)
        {
            return;
        }

        animation.Play(animName);
    }
}
