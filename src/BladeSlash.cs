/*
 * Hooks the sprite animator's event callback in Start, and spawns a copy of SlashGo at this
 * object's position and rotation whenever a frame whose event text is OnAnimStart fires.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(tk2dSpriteAnimator))]
public class BladeSlash : MonoBehaviour {
    
    public GameObject SlashGo;
    public Dictionary<string, GameObject> animations = new Dictionary<string, GameObject>();

    tk2dSpriteAnimator tk2dAnimator;    
   
    void Start() {
        tk2dAnimator = GetComponent(typeof(tk2dSpriteAnimator)) as tk2dSpriteAnimator;
        // Plain assignment replaces any handler set before.
        tk2dAnimator.AnimationEventTriggered = OnAnimEvent;
    }

    void OnAnimEvent(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip, int frameId) {

        tk2dSpriteAnimationFrame frame = clip.GetFrame(frameId);
        switch(frame.eventInfo){
            case "OnHitPoint":
            break;
            case "OnAnimStart":
              var  instance = Instantiate(SlashGo, transform.position, transform.rotation);
            break;
        }   
    }

}
