/*
 * Plays a named clip on animOwner when it is set, otherwise on this object's own Animation, and
 * does nothing if neither exists.
 */
using UnityEngine;

public class PlayAnimForAnimCurve : MonoBehaviour
{
    public Animation animOwner;

	void Start ()
	{
	}
	
	void Update ()
	{
	}

    public void PlayAnim(string animName)
    {
        Animation thisAnimation = animation;

        if (null != animOwner)
        {
            thisAnimation = animOwner;
        }

        if (null == thisAnimation)
        {
            return;
        }
        thisAnimation.Play(animName);
    }
}
