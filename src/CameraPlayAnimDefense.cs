/*
 * Starts the inherited animation component's default clip when a camera animation begins; the
 * passed clip name does not choose what plays.
 */
using UnityEngine;
using Welvavex.Logic.CoDef;
using Welvavex.Base.Db;

public class CameraPlayAnimDefense : CameraAnimTrigger
{
    public override void BeginCameraAnim(GameObject camRoot, string animName)
    {
        AnimationState state = animation[animName];

        animation.Play();
    }
}
