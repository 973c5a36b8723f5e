using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Util;

/// <summary>
/// How SplineController gives the rotations of its path points: the points' own rotations, or
/// facing along the path.
/// </summary>
public enum eOrientationMode
{
    NODE = 0,
    TANGENT,
}

/// <summary>
/// ONCE stops at the last point and reports the end; LOOP starts over from the first point.
/// </summary>
public enum eWrapMode
{
    ONCE = 0,
    LOOP,
}

/// <summary>
/// Moves its object along the points added with AddPoint, each reached at its own time, on a
/// Catmull-Rom curve (Hermite segments whose tangents run from the point before to the point
/// after). The new position goes to onSetPos as an offset from the current one, so the owner
/// can clamp it; rotations are blended between the points.
/// </summary>
public class SplineInterpolator : MonoBehaviour
{
    public delegate void OnSetPos(Vector3 offset);
    public OnSetPos onSetPos;

    private class SplineNode
    {
        public Vector3 Point;
        public Quaternion Rot;
        public float Time;
        public Vector2 EaseIO;

        public SplineNode(Vector3 p, Quaternion q, float t, Vector2 io)
        {
            Point = p;
            Rot = q;
            Time = t;
            EaseIO = io;
        }
    }

    private List<SplineNode> mNodes = new List<SplineNode>();
    private bool mRunning = false;
    private bool mPaused = false;
    private bool mRotations = false;
    private eWrapMode mWrapMode = eWrapMode.ONCE;
    private bool mAutoClose = false;
    private float mCurrentTime = 0f;
    private Void_Void mOnEndCallback = null;

    private GameObject mMoveTargetGo = null;
    private GameObject mViewTargetGo = null;
    private bool mLookAtViewTarget = false;
    private bool mFollowMove = false;
    private bool mUseUnityTime = false;

    public void Reset()
    {
        mNodes.Clear();
        mRunning = false;
        mPaused = false;
        mCurrentTime = 0f;
        mOnEndCallback = null;
        mAutoClose = false;
    }

    public void AddPoint(Vector3 pos, Quaternion quat, float timeInSeconds, Vector2 easeInOut)
    {
        if (mRunning)
        {
            Logger.LogError("SplineInterpolator: cannot add points while running");
            return;
        }
        mNodes.Add(new SplineNode(pos, quat, timeInSeconds, easeInOut));
    }

    /// <summary>
    /// Closes the path: the first point is reached again at joiningPointTime and the move loops.
    /// </summary>
    public void SetAutoCloseMode(float joiningPointTime)
    {
        if (mNodes.Count == 0)
        {
            return;
        }
        SplineNode first = mNodes[0];
        mNodes.Add(new SplineNode(first.Point, first.Rot, joiningPointTime, first.EaseIO));
        mAutoClose = true;
    }

    public void StartInterpolation(Void_Void endCallback, bool bRotations, eWrapMode mode, GameObject moveTargetGo, bool lookAtViewTarget, GameObject viewTargetGo, bool followMove, bool useUnityTime)
    {
        mOnEndCallback = endCallback;
        mRotations = bRotations;
        mWrapMode = mAutoClose ? eWrapMode.LOOP : mode;
        mMoveTargetGo = moveTargetGo;
        mLookAtViewTarget = lookAtViewTarget;
        mViewTargetGo = viewTargetGo;
        mFollowMove = followMove;
        mUseUnityTime = useUnityTime;

        mCurrentTime = 0f;
        mPaused = false;
        mRunning = mNodes.Count > 0;
        if (mRunning)
        {
            SetTransform(mNodes[0].Point, mNodes[0].Rot);
        }
    }

    public void Pause(bool paused)
    {
        mPaused = paused;
    }

    void Update()
    {
        if (!mRunning || mPaused)
        {
            return;
        }

        // The last point follows the move target while it moves.
        if (mFollowMove && null != mMoveTargetGo && mNodes.Count > 1)
        {
            mNodes[mNodes.Count - 1].Point = mMoveTargetGo.transform.position;
        }

        float dt = mUseUnityTime ? Welvavex.Base.Time.Clock.GetInstance().GetUnityDeltaTime()
                                 : Welvavex.Base.Time.Clock.GetInstance().SysDeltaTimeSec;
        mCurrentTime += dt;

        float endTime = mNodes[mNodes.Count - 1].Time;
        if (mCurrentTime >= endTime)
        {
            if (mWrapMode == eWrapMode.LOOP && endTime > 0f)
            {
                mCurrentTime %= endTime;
            }
            else
            {
                SplineNode last = mNodes[mNodes.Count - 1];
                SetTransform(last.Point, last.Rot);
                mRunning = false;
                Void_Void cb = mOnEndCallback;
                mOnEndCallback = null;
                if (null != cb)
                {
                    cb();
                }
                return;
            }
        }

        int idx = 0;
        while (idx < mNodes.Count - 2 && mCurrentTime >= mNodes[idx + 1].Time)
        {
            idx++;
        }
        if (mNodes.Count == 1)
        {
            SetTransform(mNodes[0].Point, mNodes[0].Rot);
            return;
        }

        SplineNode n1 = mNodes[idx];
        SplineNode n2 = mNodes[idx + 1];
        float span = n2.Time - n1.Time;
        float t = span <= 0f ? 1f : Mathf.Clamp01((mCurrentTime - n1.Time) / span);
        t = Ease(t, n1.EaseIO);

        Vector3 pos = GetHermiteAt(idx, t);
        Quaternion rot = Quaternion.Slerp(n1.Rot, n2.Rot, t);
        SetTransform(pos, rot);
    }

    /// <summary>
    /// EaseIO.x slows the start of a segment and EaseIO.y its end, each from 0 (none) to 1.
    /// </summary>
    private float Ease(float t, Vector2 easeIO)
    {
        float smooth = t * t * (3f - 2f * t);
        float amount = t < 0.5f ? easeIO.x : easeIO.y;
        return Mathf.Lerp(t, smooth, Mathf.Clamp01(amount));
    }

    private Vector3 GetHermiteAt(int idx, float t)
    {
        Vector3 p0 = mNodes[Mathf.Max(idx - 1, 0)].Point;
        Vector3 p1 = mNodes[idx].Point;
        Vector3 p2 = mNodes[idx + 1].Point;
        Vector3 p3 = mNodes[Mathf.Min(idx + 2, mNodes.Count - 1)].Point;

        Vector3 m1 = (p2 - p0) * 0.5f;
        Vector3 m2 = (p3 - p1) * 0.5f;

        float t2 = t * t;
        float t3 = t2 * t;
        return (2f * t3 - 3f * t2 + 1f) * p1 + (t3 - 2f * t2 + t) * m1
             + (-2f * t3 + 3f * t2) * p2 + (t3 - t2) * m2;
    }

    private void SetTransform(Vector3 pos, Quaternion rot)
    {
        Vector3 offset = pos - transform.position;
        if (null != onSetPos)
        {
            onSetPos(offset);
        }
        else
        {
            transform.position = pos;
        }

        if (mRotations)
        {
            transform.rotation = rot;
        }
        if (mLookAtViewTarget && null != mViewTargetGo)
        {
            transform.LookAt(mViewTargetGo.transform);
        }
    }
}
