/*
 * Moves this object along one of several named spline paths, each a root GameObject whose children
 * mark the path points, by feeding those points to the SplineInterpolator on the same object.
 * Start builds the key-to-path table from three parallel inspector arrays and picks the starting
 * path. The FollowSpline overloads select a path and build its point list; TempFollowSpline runs a
 * one-off path from a start object toward a move target, queueing requests that arrive during a
 * run. The interpolator reports offsets through OnSetPos and completion through OnMoveEnd, which
 * flips traversal order, raises onLocusEnd and starts the earliest queued request. After a
 * temporary run, Update can hand the camera to a FollowTargetCamera to track the move target.
 */
#region Using Statements

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

#endregion

/// <summary>
/// Generic controller for controlling objects along a spline path. Utilizes
/// the SplineInterpolator to follow a path.
/// </summary>
[AddComponentMenu("Splines/Spline Controller")]
[RequireComponent(typeof(SplineInterpolator))]
public class SplineController : MonoBehaviour
{
    /// <summary>
    /// Length of a run in seconds, spread evenly over the path points; it is overwritten from the
    /// chosen path's entry whenever a path is selected.
    /// </summary>
    public float Duration = 10;
    /// <summary>
    /// rootsKeys, durations and MSplineRoots are parallel: entry i gives the key, seconds and root
    /// object of one path. Start refuses to build the table unless all three lengths match.
    /// </summary>
    public string[] rootsKeys;
    public float[] durations;
    public GameObject[] MSplineRoots = null;
    /// <summary>
    /// Maps each key to its path; keys must be unique because Dictionary.Add throws on a duplicate.
    /// </summary>
    public Dictionary<string, SplineData> MSplineRootDic = new Dictionary<string, SplineData>();
    /// <summary>
    /// Key of the active path. In the inspector it may list several keys separated by ';', and
    /// Start picks one of them at random.
    /// </summary>
    public string curRootIndex = "start";

    public GameObject viewTargetGo = null;
    public GameObject beginGo = null;
    public eOrientationMode OrientationMode;
    public eWrapMode WrapMode;
    public bool useDeltaTime = false;

    public bool HideOnExecute = true;
    public bool AutoStart = false;
    public bool AutoClose;
    public bool MoveOnStart =true;
    public int maxTime = 100;

    /// <summary>
    /// Order in which path children are walked: 1 means ascending name order and any other value
    /// means descending. The default -1 therefore starts descending, and OnMoveEnd negates it after
    /// each finished run.
    /// </summary>
    private int forward = -1;
    /// <summary>
    /// Next id for queued temporary runs; ids only grow, so a lower id means an earlier request.
    /// </summary>
    private int curRotateAndMoveDicIndex = 1;
    private int curTempLocusIndex = -1;

    /// <summary>
    /// Progress of a temporary run. It becomes eBegin when TempFollowSpline starts a run and eEnd
    /// when OnMoveEnd sees it finish. It returns to eNone once Update hands off the camera or
    /// EndTempLocusFollow is called.
    /// </summary>
    private TempLocusState tempLocusState = TempLocusState.eNone;
    /// <summary>
    /// Temporary runs waiting for the current run to finish, keyed by their queue id.
    /// </summary>
    private Dictionary<int, TempLocusData> rotateAndMoveDataDic = new Dictionary<int, TempLocusData>();

    private SplineInterpolator mSplineInterp;
    /// <summary>
    /// Points of the active run in travel order, rebuilt by GetTransforms each time a path is
    /// selected.
    /// </summary>
    private Transform[] mTransforms;
    private GameObject SplineRoot;
    /// <summary>
    /// Object the temporary run ends on and, with followMove, the one the camera keeps tracking
    /// afterward.
    /// </summary>
    private GameObject moveTargetGo = null;

    private bool stopOnDrawGizmos;
    /// <summary>
    /// True from FollowSpline until OnMoveEnd or an interrupting TempFollowSpline; while it is
    /// true, new temporary requests either interrupt the run or are queued.
    /// </summary>
    private bool running;
    private bool followMove = false;
    /// <summary>
    /// When true, OnSetPos adds offsets straight to this transform; when false, they go through
    /// ClampOffsetOnBattle.
    /// </summary>
    private bool mSetPosImme = true;
    public bool setPosImme
    {
        get { return mSetPosImme; }
        set { mSetPosImme = value; }
    }

    public delegate void OnLocusEnd(SplineController sc);

    /// <summary>
    /// Raised when a run completes and when a running run is interrupted. Callbacks added by
    /// TempFollowSpline stay subscribed until DetachOnLocusEnd removes them, so they fire for every
    /// later end too.
    /// </summary>
    public event OnLocusEnd onLocusEnd;

    #region Overrides
    
    void OnDrawGizmos()
    {
    }
    
    /// <summary>
    /// Get a reference to the spline interpolator, setup it's curve points and follow the spline.
    /// </summary>
    void Start()
    {
        // The interpolator reports each movement step back through onSetPos, which this controller
        // turns into a position change.
        mSplineInterp = GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
        mSplineInterp.onSetPos = OnSetPos;
        rotateAndMoveDataDic.Clear();

        if (MSplineRoots != null)
        {
            // With paths assigned, the three parallel arrays must line up; otherwise no table is
            // built and nothing starts.
            if (MSplineRoots.Length != rootsKeys.Length || MSplineRoots.Length != durations.Length)
            {
                Debug.LogError("MSplineRoots.Length != rootsIndex.Length != durations.Length");
                return;
            }
        }

        if (MSplineRoots == null || rootsKeys == null || MSplineRoots.Length <= 0)
        {
            return;
        }

        for (int i = 0, Length = MSplineRoots.Length; i < Length; i++)
        {
            MSplineRootDic.Add(rootsKeys[i], new SplineData(MSplineRoots[i], durations[i]));
        }

        // For example, "a;b;c" picks one of the three keys. Random.Range with integers excludes
        // its upper bound, so every index is reachable and none is out of range.
        if (curRootIndex.Contains(";"))
        {
            string[] curRootIndexArr = curRootIndex.Split(';');
            int index = Random.Range(0, curRootIndexArr.Length);
            curRootIndex = curRootIndexArr[index];
        }

        // A missing or empty starting key stops setup here, leaving SplineRoot and mTransforms
        // unset, so AutoStart has no effect.
        if (!MSplineRootDic.ContainsKey(curRootIndex) || MSplineRootDic[curRootIndex] == null || string.IsNullOrEmpty(curRootIndex))
        {
            Debug.LogError("MSplineRootDic don't containsKey curRootIndex:" + curRootIndex);
            return;
        }

        SplineRoot = MSplineRootDic[curRootIndex].lineRoot;
        Duration = MSplineRootDic[curRootIndex].duration;
        
        // Built with no start object, the list holds only the root's children, in descending name
        // order because forward starts at -1.
        mTransforms = GetTransforms(null, false);

        if (HideOnExecute)
            DisableTransforms();

        // AutoStart runs the chosen path right away, with no view target and no camera following.
        if (AutoStart)
            FollowSpline(false,false,false);

        stopOnDrawGizmos = true;
    }

    void Update()
    {
        // The handoff happens on the frame after a temporary run ends, and only if that run had a
        // move target and asked for followMove. Otherwise the state stays at eEnd until the next
        // TempFollowSpline or EndTempLocusFollow.
        if (tempLocusState == TempLocusState.eEnd && null != moveTargetGo)
        {
            if (followMove )
            {
                // FollowTargetCamera is looked up on this same GameObject. The state is reset only
                // after the handoff, so the handoff happens once per finished run.
                FollowTargetCamera fltCam = gameObject.GetComponent<FollowTargetCamera>();
                Welvavex.Base.Util.Logger.Assert(null != fltCam, "ensure the PanCamera Already attach to MainCamera");
                fltCam.FollowMoveTarget(moveTargetGo);
                fltCam.ChangeCameraMoveState(ECameraMoveState.eFollowTargetMove);
          
                tempLocusState = TempLocusState.eNone;
            }
        }
    }
    #endregion
    
    /// <summary>
    /// Add all the transforms as points along the spline.
    /// </summary>
    void SetupSplineInterpolator(SplineInterpolator interp, Transform[] trans)
    {
        // Points are cleared first so the interpolator holds only the current path.
        interp.Reset();
        
        // Points are spaced evenly in time. Duration 10 with 5 points gives a step of 2.5 and
        // times 0, 2.5, 5, 7.5 and 10. With AutoClose the step is 10/5 = 2, leaving the last 2
        // seconds for the segment back to the first point.
        float Step = AutoClose ? (Duration / (trans.Length)) : (Duration / (trans.Length - 1));

        int i;
        for (i = 0; i < trans.Length; i++)
        {
            // In NODE mode each point keeps its marker's rotation; in TANGENT mode it faces the
            // next point. Any other mode adds no points at all.
            if (OrientationMode == eOrientationMode.NODE)
            {
                interp.AddPoint(trans[i].position
                                , trans[i].rotation, Step * i
                                , new Vector2(0.0f, 1.0f)
                                );
            }
            else if (OrientationMode == eOrientationMode.TANGENT)
            {
                Quaternion rot;
                
                if (i != trans.Length - 1)
                {
                    rot = Quaternion.LookRotation(trans[i + 1].position - trans[i].position, trans[i].up);
                }
                else
                {
                    // On a closed loop the last point faces back toward the first; on an open path
                    // it keeps its own rotation because there is no next point.
                    if (AutoClose)
                    {
                        rot = Quaternion.LookRotation(trans[0].position - trans[i].position, trans[i].up);
                    }
                    else
                    {
                        rot = trans[i].rotation;
                    }
                }
                
                interp.AddPoint(trans[i].position
                                , rot, Step * i
                                , new Vector2(0.0f, 1.0f)
                                );
            }
        }
        if (AutoClose)
        {
            // After the loop i equals the point count, so the closing time is Step times count,
            // which equals Duration.
            interp.SetAutoCloseMode(Step * i);
        }
    }
    
    /// <summary>
    /// Populate a list of all the transforms that the interpolator needs
    /// </summary>
    Transform[] GetTransforms(GameObject _beginGo = null , bool lookAtViewTarget = false)
    {
        // Returns an empty array when no path root is set, so a temporary run without a registered
        // key consists of the start and move target alone.
        Transform[] temp = new Transform[0];

        if (null != _beginGo)
        {
            // With a move target, the whole path root is moved onto the target's position before
            // its children are read, so the path markers are laid out around the target.
            if (null != moveTargetGo)
            {
                Transform moveTargetTransform = moveTargetGo.transform;

                if (null != moveTargetTransform)
                {
                    if (null != SplineRoot)
                    {
                        SplineRoot.transform.position = moveTargetTransform.position;
                    }
                    // The move target is turned toward the view target here, before the
                    // interpolator starts.
                    if (lookAtViewTarget && null != viewTargetGo)
                    {
                        moveTargetTransform.LookAt(viewTargetGo.transform);
                    }
                }
            }
          
        }

        if (null != SplineRoot)
        {
            // Children are ordered by name through a SortedList, which throws if two children
            // share a name. Names compare as strings, so "P10" sorts before "P2" and numbering
            // needs equal width.
            System.Collections.SortedList sortedList = new System.Collections.SortedList();
            
            foreach (Transform tr in SplineRoot.transform)
            {
                sortedList.Add(tr.name, tr);
            }
            
            // Iterating a transform yields only its direct children; any child that shares the
            // root's own name is dropped from the list.
            sortedList.Remove(SplineRoot.transform.name);
            
            temp = new Transform[sortedList.Count];
            
            if (forward == 1)
            {
                for (int i = 0; i < sortedList.Count; i++)
                {
                    temp[i] = (Transform)sortedList.GetByIndex(i);
                }
            }
            else
            {
                // Reverse fill: with children A, B and C and forward -1, the array is C, B, A.
                int index = sortedList.Count - 1;
                for (int i = index; i >= 0; i--)
                {
                    temp[index - i] = (Transform)sortedList.GetByIndex(i);
                }
            }
        }

        // With a start object the result is start, then the path children, then the move target.
        // For example, start S, children A, B, C in descending order and target T give S, C, B, A,
        // T; without a move target the last entry is left out.
        if (null != _beginGo)
        {
            Transform[] returnTrans;

            int count = temp.Length;
            if (null == moveTargetGo)
            {
                returnTrans = new Transform[count + 1];
            }
            else
            {
                returnTrans = new Transform[count + 2];
                count = count + 1;
                Transform moveTransform = moveTargetGo.transform;

                if (null != moveTransform)
                {
                    returnTrans[temp.Length + 1] = moveTransform;
                }
            }

            returnTrans[0] = _beginGo.transform;
            for (int i = 1; i <= temp.Length; i++)
            {
                returnTrans[i] = temp[i - 1];
            }

            return returnTrans;
        }

        return temp;
    }
   
    Transform[] GetTransforms(List<GameObject> goList)
    {
        // Same ordering as above, applied to a loose list of objects instead of a root's children;
        // a null or empty list gives null rather than an empty array.
        if (null == goList || goList.Count <= 0)
            return null;

        System.Collections.SortedList sortedList = new System.Collections.SortedList();

        foreach (GameObject tr in goList)
        {
            sortedList.Add(tr.name, tr.transform);
        }

        Transform[] returnTrans = new Transform[sortedList.Count];
        if (forward == 1)
        {
            for (int i = 0; i < sortedList.Count; i++)
            {
                returnTrans[i] = (Transform)sortedList.GetByIndex(i);
            }
        }
        else
        {
            int index = sortedList.Count - 1;
            for (int i = index; i >= 0; i--)
            {
                returnTrans[index - i] = (Transform)sortedList.GetByIndex(i);
            }
        }

        return returnTrans;
    }

    /// <summary>
    /// Disable all the transform gameobjects so they don't appear
    /// in the scene.
    /// </summary>
    void DisableTransforms()
    {
        // Deactivating the root hides every marker; the transforms have already been collected and
        // keep their positions for SetupSplineInterpolator.
        if (SplineRoot != null)
            SplineRoot.SetActiveRecursively(false);
    }

    public void EndTempLocusFollow()
    {
        // Clearing the state keeps Update from handing the camera to the move target.
        tempLocusState = TempLocusState.eNone;
    }

    public void TempFollowSpline(TempLocusData data)
    {
        // Runs started from a TempLocusData, including queued ones, always pass false for
        // useUnityTime, whatever the original call used.
        TempFollowSpline(data.beginGo, data.viewTargetGo, data.moveTargetGo, data.interruptCur, data.key, data.lookAtViewTarget, data.duration, data.followMove,data.onLocusEndCb,false);
    }
    public void TempFollowSpline(GameObject _beginGo, GameObject _viewTargetGo, GameObject _moveTargetGo, bool interruptCur = true, string _key = "test", bool _lookAtViewTarget = false, float duration = 4, bool _followMove = false, OnLocusEnd aOnLocusEndCb = null,bool useUnityTime = false)
    {
        // A run in progress is either cut short, which clears the queue and raises onLocusEnd for
        // it, or this request is queued for OnMoveEnd to start later.
        if (running)
        {
            if (interruptCur)
            {
                running = false;
                rotateAndMoveDataDic.Clear();
                mSplineInterp.Reset();
                if (null != onLocusEnd)
                    onLocusEnd(this);
            }
            else
            {
                rotateAndMoveDataDic.Add(curRotateAndMoveDicIndex, new TempLocusData(curRotateAndMoveDicIndex, _beginGo, _viewTargetGo, _moveTargetGo, interruptCur, _key, _lookAtViewTarget, duration, _followMove,aOnLocusEndCb));
                curRotateAndMoveDicIndex++;
                return;
            }
        }

        if (null != _beginGo && running == false)
        {
            beginGo = _beginGo;
            moveTargetGo = _moveTargetGo;
            viewTargetGo = _viewTargetGo;
            followMove = _followMove;
            int oldForward = forward;
            // Temporary runs always read path children in descending name order; the previous
            // order is restored once the run has been set up.
            forward = -1;

            // A registered key supplies the path and its stored duration. An unknown key gives no
            // path, so the run goes straight from the start object to the move target over the
            // duration argument; with 4 seconds, the two points sit at 0 and 4.
            if (MSplineRootDic.ContainsKey(_key))
            {
                SplineRoot = MSplineRootDic[_key].lineRoot;
                Duration = MSplineRootDic[_key].duration;
            }
            else
            {
                SplineRoot = null;
                Duration = duration;
            }

            mTransforms = GetTransforms(beginGo, _lookAtViewTarget);
            DisableTransforms();

            // The callback is added to onLocusEnd and stays there after this run ends.
            onLocusEnd += aOnLocusEndCb;
            tempLocusState = TempLocusState.eBegin;
            FollowSpline(_lookAtViewTarget, _followMove, useUnityTime);
            forward = oldForward;
        }
    }
    public void FollowSpline(bool _lookAtViewTarget = false,bool _followMove = false,bool useUnityTime = false)
    {
        // The run counts as active from here until OnMoveEnd; with no points, the interpolator is
        // not started.
        running = true;

        if (mTransforms.Length > 0)
        {
            SetupSplineInterpolator(mSplineInterp, mTransforms);

            // OnMoveEnd is passed as the completion callback, along with the move target, view
            // target and follow flag.
            mSplineInterp.StartInterpolation(OnMoveEnd, true, WrapMode, moveTargetGo, _lookAtViewTarget, viewTargetGo,_followMove,useUnityTime);
        }
    }

    public void FollowSpline(GameObject goRoot, string key , bool startImme = true, float aDuration = 10, int aForward = 1, bool useUnityTime = false)
    {
        if (null == mSplineInterp)
        {
            // Fetched here too because these overloads may be called before Start has run.
            mSplineInterp = GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
        }

        // An already registered key switches to that path through the string overload, ignoring
        // goRoot and aDuration.
        if (MSplineRootDic.ContainsKey(key))
        {
            FollowSpline(key, startImme, aForward, useUnityTime);
            return;
        }

        // A new key is stored so later calls can reuse it by name, and it becomes the active path.
        MSplineRootDic.Add(key,new SplineData(goRoot,aDuration));
        curRootIndex = key;
        SplineRoot = goRoot;
        Duration = aDuration;
        
        mTransforms = GetTransforms(null, false);

        if (HideOnExecute)
            DisableTransforms();

        if (startImme)
            FollowSpline(false, false, useUnityTime);
    }

    public void FollowSpline(string aCurRootIndex, bool startImme = false, int aForward = 1, bool useUnityTime = false)
    {
        if (null == mSplineInterp)
        {
            mSplineInterp = GetComponent(typeof(SplineInterpolator)) as SplineInterpolator;
        }

        // Requires paths assigned in the inspector and a table entry for the current key; indexing
        // the table with an absent key throws.
        if (null == MSplineRoots || null == MSplineRootDic[curRootIndex])
        {
            Welvavex.Base.Util.Logger.LogError("MSplineRoots == null || null == MSplineRootDic [" + aCurRootIndex + "]");
            return;
        }

        forward = aForward;
        curRootIndex = aCurRootIndex;
        
        // aCurRootIndex must be a registered key; the dictionary indexer throws for an unknown
        // one.
        SplineRoot = MSplineRootDic[curRootIndex].lineRoot;
        Duration = MSplineRootDic[curRootIndex].duration;
        
        mTransforms = GetTransforms(null, false);
        
        if (HideOnExecute)
            DisableTransforms();

        if (startImme)
            FollowSpline(false, false, useUnityTime);
    }

    void OnSetPos(Vector3 offset)
    {
        // offset is a change in position, added to the current position rather than replacing it.
        if (setPosImme)
        {
            this.transform.position += offset;
        }
        else
        {
            ClampOffsetOnBattle.GetInstance().SetPos(this.transform, offset);
        }
    }
    
    /// <summary>
    /// When we are finished moving along the path, stop.
    /// </summary>
    void OnMoveEnd()
    {
        // Reversing forward makes the next point list built by GetTransforms walk the path the
        // other way, so consecutive runs alternate direction.
        forward = -forward;

        // running is cleared before the queue is read, so the queued request starts instead of
        // being queued again by TempFollowSpline.
        if (running)
        {
            running = false;
        }
        if (tempLocusState == TempLocusState.eBegin)
        {
            tempLocusState = TempLocusState.eEnd;
        }

        // Listeners hear about this run before the next queued one begins.
        if (null != onLocusEnd)
            onLocusEnd(this);

        if (null != rotateAndMoveDataDic && 0 < rotateAndMoveDataDic.Count)
        {
            StartNextRotateAndMoveLocus();
        }
    }

    public bool IsMoving()
    {
        return running;
    }

    void StartNextRotateAndMoveLocus()
    {
        TempLocusData nextRotateData = null;

        // The value with the lowest id, which is the earliest queued request, is taken.
        foreach (KeyValuePair<int, TempLocusData> pair in rotateAndMoveDataDic)
        {
            if (pair.Value != null && (nextRotateData == null || pair.Key < nextRotateData.id))
            {
                nextRotateData = pair.Value;
            }
        }
        // The chosen request is removed before it starts, so it runs once; OnMoveEnd only calls
        // this with a non-empty queue.
        rotateAndMoveDataDic.Remove(nextRotateData.id);
        TempFollowSpline(nextRotateData);
    }

    public void DetachOnLocusEnd(OnLocusEnd cb)
    {
        onLocusEnd -= cb;
    }

    public void Pause(bool paused)
    {
        // Before Start has fetched the interpolator, the call does nothing.
        if (null != mSplineInterp)
        {
            mSplineInterp.Pause(paused);
        }
    }
}
