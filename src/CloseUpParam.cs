/*
 * Bundles the target, end callback, end key and tuning values for a camera close-up, with scale
 * 0.8, duration 1 and faceToface off unless given.
 */
using UnityEngine;

public class CloseUpParam {
    public GameObject targetGo;
    public FollowTargetCamera.OnCloseUpEnd onCloseUpEnd;
    public string endKey;
    public float scale;
    public float duration;
    public bool faceToface;

    public CloseUpParam(GameObject aTargetGo, FollowTargetCamera.OnCloseUpEnd aOnCloseUpEnd, string aEndKey, float aScale = 0.8f, float aDuration = 1f, bool aFaceToface = false) {
        targetGo = aTargetGo;
        onCloseUpEnd = aOnCloseUpEnd;
        endKey = aEndKey;

        scale = aScale;
        duration = aDuration;
        faceToface = aFaceToface;
    }
}
