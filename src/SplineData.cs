/*
 * Plain data holders with no logic: SplineData pairs a root GameObject with a duration, and
 * TempLocusData gathers the arguments of one locus request, including an end callback, into public
 * fields set by its constructor.
 */
using UnityEngine;

public class SplineData
{
    public GameObject lineRoot;

    public float duration;

    public SplineData(GameObject aGo, float aDuration)
    {
        lineRoot = aGo;
        duration = aDuration;
    }
}

public class TempLocusData
{
    public int id;
    public GameObject beginGo;
    public GameObject viewTargetGo;
    public GameObject moveTargetGo;
    public bool interruptCur;
    public string key;
    public bool lookAtViewTarget;
    public float duration;
    public bool followMove;
    /// <summary>
    /// Stored as passed, with no null check here.
    /// </summary>
    public SplineController.OnLocusEnd onLocusEndCb;

    /// <summary>
    /// The view target comes before the move target, and callers must keep that order because both
    /// are GameObjects and a swap still compiles.
    /// </summary>
    public TempLocusData(int aId, GameObject aBeginGo, GameObject aViewTargetGo, GameObject _moveTargetGo, bool aInterruptCur,
        string aKey, bool aLookAtViewTarget, float aDuration, bool aFollowMove, SplineController.OnLocusEnd aOnLocusEndCb)
    {
        id = aId;
        beginGo = aBeginGo;
        moveTargetGo = _moveTargetGo;
        viewTargetGo = aViewTargetGo;
        interruptCur = aInterruptCur;
        key = aKey;
        lookAtViewTarget = aLookAtViewTarget;
        duration = aDuration;
        followMove = aFollowMove;
        onLocusEndCb = aOnLocusEndCb;
    }
}
