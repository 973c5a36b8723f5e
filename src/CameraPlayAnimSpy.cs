/*
 * Plays the named clip on this object's animation, forward from its start or, when forward is
 * false, backward from its end.
 */
using UnityEngine;
using Welvavex.Base.Util;

public class CameraPlayAnimSpy : CameraAnimTrigger
{
	public bool forward = true;
    public override void BeginCameraAnim(GameObject camRoot,string animName)
    {
		AnimationState _state = animation[animName];
		if (forward)
		{
			_state.speed = 1.0f;
		}
		else
		{
			_state.normalizedTime = 1.0f;
			_state.speed = -1.0f;
		}
		animation.Play(animName);
	}
}
