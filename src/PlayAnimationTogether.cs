using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays several animations as one. Each clip runs from closed (time 0) to open (its end):
/// SetAnimFactor puts every clip at the factor (0 start, 1 end) and sets the speed, Play(true)
/// then runs them towards the end and Play(false) back towards the start.
/// </summary>
public class PlayAnimationTogether : MonoBehaviour
{
    public List<Animation> animComps = new List<Animation>();

    private float speed = 1f;

    public void SetAnimFactor(int factor, int aSpeed)
    {
        speed = aSpeed;
        foreach (Animation anim in animComps)
        {
            if (null == anim || null == anim.clip)
            {
                continue;
            }
            anim[anim.clip.name].normalizedTime = factor;
        }
    }

    public void Play(bool forward)
    {
        foreach (Animation anim in animComps)
        {
            if (null == anim || null == anim.clip)
            {
                continue;
            }
            anim[anim.clip.name].speed = forward ? speed : -speed;
            anim.Play(anim.clip.name);
        }
    }
}
