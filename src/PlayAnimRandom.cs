/*
 * Plays one clip from animList on this object's Animation component and sets lifeTime to that
 * clip's length. The first call uses the first clip and later calls pick randomly. A null clip
 * resets lifeTime to 1 second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
///随机播放相机动画，第一次播放列表中的第一个
/// </summary>

public class PlayAnimRandom : CameraAnimTrigger
{
    public GameObject cameraObject = null;
    public List<AnimationClip> animList = new List<AnimationClip>();

    /// <summary>
    /// Static, so only the first play across all PlayAnimRandom instances takes index 0.
    /// </summary>
    private static bool bFirstTime = true;
    public override void BeginCameraAnim(GameObject camRoot, string animName)
    {
        if (null == animation)
        {
            return;
        }
        if (animList.Count<= 0)
        {
            return;
        }
        
        int index = 0;
        if( bFirstTime)
        {
            index = 0;
            bFirstTime = false;
        }
        else
        {
            // The integer max is exclusive: with three clips the index is 0, 1 or 2.
            index = UnityEngine.Random.Range(0, animList.Count);
        }
        AnimationClip clip = animList[index];
        if (null == clip)
        {
            this.lifeTime = 1.0f;
            return;
        }

        lifeTime = clip.length;
        animation.Play(clip.name);
    }
}
