/*
 * Pans a camera rig across the ground with a single finger. Each frame UpdateIOS reads the touch,
 * converts the previous and current screen points into ground points with ScreenPos2GroundPos, and
 * moves targetCameraRootGo by their difference so the touched ground point stays under the finger.
 * Every move passes through ClampOffsetPos before ApplyOffset, and subclasses can hook
 * OnTouchMove, OnTouchEnd, IsInTheDelayTime and ReSetDelayRec. Gesture state lives in
 * lastTouchPos, firstTouchPos and lastGroundPos, and a zero lastTouchPos means no gesture has been
 * recorded. PanOrthCamera replaces the box clamp with one that keeps the visible view rectangle
 * inside limits.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class PanCamera : OperableCamera
{
    public delegate void OnTouchMoveCb(Vector3 aGroundPos, Vector3 aScreenPos);
    /// <summary>
    /// Raised from OnTouchMove on each move step with the ground and screen point under the finger,
    /// before the camera is shifted.
    /// </summary>
    public event OnTouchMoveCb onTouchMoveCb;

    /// <summary>
    /// When set, ReStart snaps the camera root to this position and rotation.
    /// </summary>
    public Transform initTransform;

    // 平移限制
    public Transform beginTran;
    /// <summary>
    /// ReStart copies beginTran into rightTop and endTran into leftBottom, and the box clamp reads
    /// those copies, so moving the transforms later has no effect until ReStart runs again.
    /// </summary>
    public Transform endTran;

    // 平移限制新变量
    Vector3 rightTop;
    Vector3 leftBottom;
    float beginAngle = 45;
    float endAngle = 80;
    Vector2 temp;
    #region 通用变量

    /// <summary>
    /// Vector3.zero marks that no touch is recorded: RecordTouch treats a zero value as the start
    /// of a new gesture, and Reset restores it.
    /// </summary>
    protected Vector3 lastTouchPos = Vector3.zero;
    Vector3 deltaPos = Vector3.zero;
    protected Vector3 firstTouchPos = Vector3.zero;
    protected Vector3 deltaGrdPos = Vector3.zero;

    /// <summary>
    /// Scales the ground delta before clamping; at 1 the ground follows the finger exactly.
    /// </summary>
    protected float PanCoe = 1f;
    #endregion

    protected Vector3 lastGroundPos = Vector3.zero;

    float firstTouchTime = 0f;
    bool isPressing = false;

    protected override void Awake()
    {
        base.Awake();

        // Assigned after base.Awake so this value replaces whatever the base set.
        isCallBackEvent = false;
    }

    protected override void Start()
    {
        base.Start();

        ReStart();

    }

    /// <summary>
    /// The start pose is restored only when setCamPosSoon is true, but the pan bounds are refreshed
    /// every time; base.ReStart gets its default argument, not setCamPosSoon.
    /// </summary>
    public override void ReStart(Boolean setCamPosSoon = true)
    {
        base.ReStart();

        if (null != initTransform && setCamPosSoon)
        {
            targetCameraRootGo.transform.position = initTransform.position;
            targetCameraRootGo.transform.rotation = initTransform.rotation;
        }

        if (null != beginTran)
        {
            rightTop =  beginTran.transform.position;
        }

        if (null != endTran)
        {
            leftBottom = endTran.transform.position;
        }

        clamp.ignoreY = true;

    }

    protected override void Update()
    {
        // Input is ignored while the input manager reports no mouse focus or operation is
        // disabled; only the touch path runs here.
        if (!Welvavex.InputMgr.GetInstance().MouseFocus)
        {
            return;
        }

        if (operationEnable == false)
        {
            return;
        }

        UpdateIOS();
    }

    private void Reset()
    {
        lastTouchPos = Vector3.zero;
        firstTouchPos = Vector3.zero;
        firstTouchTime = 0f;
    }

    /// <summary>
    /// Only the first call of a gesture stores the start position and time later given to
    /// OnTouchEnd; every call updates lastTouchPos.
    /// </summary>
    protected virtual void RecordTouch(Touch touch)
    {
        if (lastTouchPos == Vector3.zero)
        {
            firstTouchPos = touch.position;
            firstTouchTime = Time.time;
        }

        lastTouchPos = touch.position;
    }

    protected void RecordTouch(Vector3 touchPos)
    {
        if (lastTouchPos == Vector3.zero)
        {
            firstTouchPos = touchPos;
            firstTouchTime = Time.time;
        }

        lastTouchPos = touchPos;
    }

    void UpdateIOS()
    {
        if (Input.touchCount <= 0)
        {
            return;
        }

        // Only a single touch pans; two or more fingers are left alone.
        if (Input.touchCount > 1)
        {
            return;
        }

        var touch = new Touch();

        for (int i = 0, n = Input.touchCount; i < n; ++i)
        {
            touch = Input.GetTouch(i);

            // On end or cancel, the screen displacement from the first touch and the elapsed time
            // go to OnTouchEnd, then delay state and touch records are cleared before returning.
            if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
            {
                var endPoint = touch.position;
                OnTouchEnd((Vector3)endPoint - firstTouchPos, Time.time - firstTouchTime);
                ReSetDelayRec();
                Reset();
                return;
            }
        }

        // Began and Stationary re-anchor the gesture so the next Moved frame measures from the
        // current point.
        if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
        {
            RecordTouch(touch);
            ScreenPos2GroundPos(lastTouchPos, out lastGroundPos);
        }

        // A subclass can swallow early movement here; the anchor set above is kept.
        if (IsInTheDelayTime(touch.position))
        {
            return;
        }

        if (touch.phase == TouchPhase.Moved)
        {
            // With no anchor, as on a Moved frame with no earlier Began, the pan is skipped and
            // only the anchor is recorded below.
            if (Vector3.zero != lastTouchPos)
            {
                Vector3 curGroundPos = Vector3.zero;
                ScreenPos2GroundPos(touch.position, out curGroundPos);

                OnTouchMove(curGroundPos, touch.position);

                // Last minus current moves the camera opposite to the drag. Example: the ground
                // under the finger goes from (10,0,5) to (12,0,5) with PanCoe 1, giving (-2,0,0),
                // so the root moves 2 units in -x.
                deltaGrdPos = (lastGroundPos - curGroundPos) * PanCoe;

                ClampOffsetPos(targetCameraRootGo.transform.position, ref deltaGrdPos);

                ApplyOffset(deltaGrdPos, curGroundPos);
            }

            // Re-anchoring after the move keeps each frame's delta incremental, and the ground
            // point is projected after the camera has moved.
            RecordTouch(touch);
            ScreenPos2GroundPos(lastTouchPos, out lastGroundPos);
        }
    }

    protected override void ApplyOffset(Vector3 offset, Vector3 tempGrdPos)
    {
        // The root moves before the base hook runs, so the base sees the new position.
        targetCameraRootGo.transform.position += offset;

        base.ApplyOffset(offset, tempGrdPos);
    }

    protected virtual void OnTouchMove(Vector3 aGroundPos, Vector3 aScreenPos)
    {
        if (null != onTouchMoveCb)
        {
            onTouchMoveCb(aGroundPos, aScreenPos);
        }
    }

    /// <summary>
    /// Right mouse button version of the pan: press records an anchor, release reports the gesture
    /// to OnTouchEnd and clears lastTouchPos so the next press starts fresh, and holding with a
    /// changed mouse position pans as the touch path does.
    /// </summary>
    void UpdatePC()
    {
        if (Input.GetMouseButtonDown(1))
        {
            isPressing = true;

            if (lastTouchPos == Vector3.zero)
            {
                RecordTouch(Input.mousePosition);
                ScreenPos2GroundPos(lastTouchPos, out lastGroundPos);
            }
        }
        else if (Input.GetMouseButtonUp(1))
        {
            isPressing = false;

            ReSetDelayRec();



            lastTouchPos = Input.mousePosition;
            ScreenPos2GroundPos(lastTouchPos, out lastGroundPos);
            OnTouchEnd(lastGroundPos - firstTouchPos, Time.time - firstTouchTime);
            lastTouchPos = Vector3.zero;
        }

        if (isPressing && lastTouchPos != Input.mousePosition)
        {
            if (IsInTheDelayTime(Input.mousePosition))
            {
                return;
            }

            var curMousePos = Input.mousePosition;
            Vector3 curGroundPos = Vector3.zero;
            ScreenPos2GroundPos(curMousePos, out curGroundPos);

            OnTouchMove(curGroundPos, curMousePos);

            Vector3 deltaGroundPos = (lastGroundPos - curGroundPos) * PanCoe;

            ClampOffsetPos(targetCameraRootGo.transform.position, ref deltaGroundPos);

            ApplyOffset(deltaGroundPos, curGroundPos);

            deltaPos = Input.mousePosition - lastTouchPos;

            lastTouchPos = Input.mousePosition;
            ScreenPos2GroundPos(lastTouchPos, out lastGroundPos);
        }
    }

    protected override void InputCallBack(Welvavex.InputAction inAct)
    {

    }

    #region 平移限制
    /// <summary>
    /// In eAwl mode the offset goes to the shared clamp with height zeroed before and after.
    /// Otherwise each axis is checked against the box from ReStart; an axis whose target leaves the
    /// box is zeroed, not shortened, and the side flags are combined by bitwise OR into the result.
    /// </summary>
    protected virtual EPanOutType ClampOffsetPos(Vector3 srcPos, ref Vector3 offset)
    {
         
        if (clampType == EClampOffsetType.eAwl)
        {
            //设置偏移
            offset.y = 0;
            clamp.Update(ref offset, srcPos);
            offset.y = 0;
            return EPanOutType.eNone;
        }
        else
        {
            int ret = (int)EPanOutType.eNone;
            //最左
            float leftmost = leftBottom.x;
            //最下
            float bottom = leftBottom.y;
            //最近
            float rmost = leftBottom.z;
            //最右
            float rightmost = rightTop.x;
            //最上
            float top = rightTop.y;
            //最远
            float lRMost = rightTop.z;

            float srcPosX = srcPos.x;
            float srcPosY = srcPos.y;
            float srcPosZ = srcPos.z;

            float offsetX = offset.x;
            float offsetY = offset.y;
            float offsetZ = offset.z;

            // Example: rightmost 50, camera x 49, offset x 3 gives 52, so the x offset becomes 0
            // and eMostRight is set while z may still move.
            if (srcPosX + offsetX > rightmost)
            {
                offset.x = 0;
                ret |= (int)EPanOutType.eMostRight;

            }

            if (srcPosX + offsetX < leftmost)
            {
                offset.x = 0;
                ret |= (int)EPanOutType.eMostLeft;
            }
            
            offset.y = 0;

            // The allowed z range runs from lRMost (rightTop.z) up to rmost (leftBottom.z), so
            // leftBottom needs the larger z for any z movement to pass.
            if (srcPosZ + offsetZ > rmost)
            {
                offset.z = 0;
                ret |= (int)EPanOutType.eMostRMost;

            }

            if (srcPosZ + offsetZ < lRMost)
            {
                offset.z = 0;
                ret |= (int)EPanOutType.eMostLRMost;
            }
          
          
                return (EPanOutType)ret;
          
        }
      
    }

    #endregion

    protected virtual void OnTouchEnd(Vector3 deltaTouch, float deltaTime)
    {

    }

    protected virtual bool IsInTheDelayTime(Vector3 touchPos)
    {
        return false;
    }

    protected virtual void ReSetDelayRec()
    {

    }
}



/// <summary>
/// For a camera whose view is a world rectangle in x and y: the clamp shifts that rectangle by the
/// offset and pushes it back inside the box between beginTran and endTran, which are read directly
/// here and must both be assigned.
/// </summary>
public class PanOrthCamera : PanCamera
{
    protected override EPanOutType ClampOffsetPos(Vector3 srcPos, ref Vector3 offset)
    {
        Rect scrRect = NGUIToolsEx.GetViewWorldRange(targetCamera, Vector2.zero); //获得屏幕范围

        Vector2 min = new Vector2(scrRect.xMin, scrRect.yMin);
        Vector2 max = new Vector2(scrRect.xMax, scrRect.yMax);

        min += new Vector2(offset.x, offset.y);
        max += new Vector2(offset.x, offset.y);


        Vector2 minLimit = new Vector2(beginTran.transform.position.x, beginTran.transform.position.y);
        Vector2 maxLimit = new Vector2(endTran.transform.position.x, endTran.transform.position.y);
        // NGUI's ConstrainRect returns the shift that brings the moved rectangle back inside the
        // limits, zero when it already fits.
        Vector2 adjust = NGUIMath.ConstrainRect(min, max, minLimit, maxLimit);

        if (adjust == Vector2.zero)
        {
            // If no correction is needed but the view is at least as wide as the limit box, the
            // whole offset is dropped.
            if (scrRect.width >= maxLimit.x - minLimit.x)
            {
                offset = Vector3.zero;
            }
            return EPanOutType.eNone;
        }


        // Adding the correction gives the largest move that keeps the view inside; the result is
        // always eNone, so callers get no side flags.
        offset.x += adjust.x;
        offset.y += adjust.y;
        return EPanOutType.eNone;
    }
}
