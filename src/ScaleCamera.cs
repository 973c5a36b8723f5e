/*
 * Zooms and pans a camera rig with a two-finger pinch. UpdateIOS tracks both touches and turns the
 * change in finger spacing into a rate and the finger midpoint into a ground point. ScaleAndMove
 * then has CalcOffset build a move along the line to that point plus any drift of the midpoint,
 * ClampOffsetPos limit it and ApplyOffset apply it. After the move, the ground point under the
 * midpoint is projected again for the next frame. Bounds and start position come from three
 * GameObjects read in Start.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class ScaleCamera : OperableCamera
{
    /// <summary>
    /// All three must be assigned, since Start reads their positions unchecked. leftTopGo gives the
    /// minimum x and y and the maximum z of the box clamp; bottomRightGo gives the opposite.
    /// </summary>
    public GameObject leftTopGo;
    public GameObject bottomRightGo;
    public GameObject initPosGo;
    protected Vector3 leftTopPos;
    protected Vector3 bottomRightPos;
    protected Vector3 initPos;

    Vector3 mouseGrdWorldPos = Vector3.up;
    Vector3 curCamWorldPos = Vector3.up;
    Vector3 cam2GrdDir = Vector3.up;
    /// <summary>
    /// Ground point under the finger midpoint from the previous step; ScaleAndMove falls back to it
    /// when the midpoint barely moved.
    /// </summary>
    protected Vector3 lastGrdCenter = Vector3.up;

    float scrollDir = 0;

    Ray ray;
    bool isPress = false;

    protected Vector2 lastTouchA;
    protected Vector2 lastTouchB;
    protected Vector2 lastTouchABCenter = Vector2.zero;
    float lastTouchABDis = 0;

    protected override void Awake()
    {
        base.Awake();

        isCallBackEvent = false;
    }

    protected override void Start()
    {
        base.Start();

        leftTopPos = leftTopGo.transform.position;
        bottomRightPos = bottomRightGo.transform.position;
        initPos = initPosGo.transform.position;
    }

    public override void ReStart(Boolean setCamPosSoon = true)
    {
        base.ReStart(setCamPosSoon);

        // Calling Start again re-reads the bound positions after the base reset.
        Start();
    }

    protected override void Update()
    {
        if (!Welvavex.InputMgr.GetInstance().MouseFocus)
        {
            return;
        }

        // Unlike the pan camera, this runs the base update before handling the pinch.
        base.Update();

        UpdateIOS();
    }

    void UpdateIOS()
    {
        if (operationEnable == false)
        {
            return;
        }

        if (Input.touchCount < 2)
        {
            return;
        }

        // The move branch runs before the Began check, so on a frame where a finger begins, any
        // pinch step uses the old spacing before the anchor is reset.
        if (isPress)
        {
            // A finger must move more than 0.2 pixels in the frame to count, which filters jitter.
            if ( (Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(0).deltaPosition.magnitude > 0.2f) ||
                (Input.GetTouch(1).phase == TouchPhase.Moved && Input.GetTouch(1).deltaPosition.magnitude > 0.2f) )
            {
                var born_pointA = Input.GetTouch(0).position;   // 双手指A的当前坐标  
                var born_pointB = Input.GetTouch(1).position;   // 双手指B的当前坐标

                float touchDis = Vector2.Distance(born_pointA, born_pointB);   // sqrt

                var curTouchABCenter = (born_pointA + born_pointB) * 0.5f;

                // The rate is negative when the fingers spread and positive when they pinch.
                // Example: spacing 100 to 120 gives 1 - 1.2 = -0.2.
                ScaleAndMove(curTouchABCenter, 1.0f - touchDis / lastTouchABDis);

                lastTouchABDis = touchDis;
            }
        }

        if ( Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
        {
            isPress = true;

            lastTouchA = Input.GetTouch(0).position;   // 双手指A的当前坐标  
            lastTouchB = Input.GetTouch(1).position;   // 双手指B的当前坐标



            lastTouchABDis = Vector2.Distance(lastTouchA, lastTouchB);
            lastTouchABCenter = (lastTouchA + lastTouchB) * 0.5f;
            ScreenPos2GroundPos(lastTouchABCenter, out lastGrdCenter);
        }
        else if ( Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Ended)
        {
            isPress = false;
            lastTouchABCenter = Vector2.zero;
        }
    }

    protected void ScaleAndMove(Vector2 newTouchABCenter, float touchChangeRate)
    {
        Vector3 curTouchABGrdCenter = Vector3.zero;

        if (newTouchABCenter != lastTouchABCenter)
        {
            var offVec = newTouchABCenter - lastTouchABCenter;
            // Only a midpoint shift over 0.1 pixel (squared 0.01) projects a new ground point;
            // smaller shifts keep the old one so jitter causes no drift.
            if (offVec.sqrMagnitude > 0.01)
            {
                ScreenPos2GroundPos(newTouchABCenter, out curTouchABGrdCenter);
                lastTouchABCenter = newTouchABCenter;
            }
            else
            {
                curTouchABGrdCenter = lastGrdCenter;     // 否则使用上次的点
            }

        }
        else
        {
            curTouchABGrdCenter = lastGrdCenter;    // 否则使用上次的点
        }



        // 调整偏移量
        Vector3 offset = CalcOffset(curTouchABGrdCenter, touchChangeRate);

        ClampOffsetPos(targetCameraRootGo.transform.position, ref offset);

        ApplyOffset(offset, curTouchABGrdCenter); // 现在位置 屏幕中心位置  当前触接中心点位置

        // Projecting the stored midpoint after the camera moved gives the ground point it now
        // covers, the base for the next step.
        ScreenPos2GroundPos(lastTouchABCenter, out lastGrdCenter);

    }

    protected override void ApplyOffset(Vector3 offset, Vector3 tempGrdPos)
    {
        targetCameraRootGo.transform.position += offset;

        base.ApplyOffset(offset, tempGrdPos);
    }

    /// <summary>
    /// Pan part minus zoom part. Example: no pan, camera at (0,10,0), ground center (0,0,10), rate
    /// -0.2: the adjust vector is (0,-10,10) * -0.2 = (0,2,-2), the result is (0,-2,2), and the
    /// camera moves a fifth of the way toward the center; a positive rate moves it away.
    /// </summary>
    protected virtual Vector3 CalcOffset(Vector3 newGrdCenter, float touchChangeRate)
    {
        Vector3 offsetTouchCenter = lastGrdCenter - newGrdCenter;
        Vector3 offsetCameraAndTouchCenter = newGrdCenter - targetCameraRootGo.transform.position;

        // 现在缩放因子和之前距离不为1. 我们需要的效果是缩放后刚好在当前两个手指中点为中心。因此需要根据缩放决定
        // 偏移向量应该乘以一个因子。
        Vector3 adjustCenterFac = offsetCameraAndTouchCenter * touchChangeRate;

        return offsetTouchCenter - adjustCenterFac;
    }

    protected override void InputCallBack(Welvavex.InputAction inAct)
    {

    }

    /// <summary>
    /// eAwl uses the shared clamp, then raises the target height to clamp.minY if needed by
    /// changing only y of the offset. The box mode zeroes x or z when their target leaves the box
    /// and zeroes y when it would rise above the maximum.
    /// </summary>
    protected virtual void ClampOffsetPos(Vector3 srcPos, ref Vector3 offset)
    {
        if (clampType == EClampOffsetType.eAwl)
        {
            clamp.Update(ref offset, srcPos);
            
            // y 值是特殊的，还存在clampY
            Vector3 tempNewPos = srcPos + offset;
            if (tempNewPos.y < clamp.minY)
            {
                Vector3 tempSrcPos = srcPos + offset;
                tempSrcPos.y = clamp.minY;
                offset = tempSrcPos - srcPos;
            }
        }
        else
        {
            float lefteast = leftTopPos.x;
            //最上
            float top = leftTopPos.y;
            float rmost = leftTopPos.z;

            float rightwest = bottomRightPos.x;
            float bottom = bottomRightPos.y;
            float lRMost = bottomRightPos.z;

            float srcPosX = srcPos.x;
            float srcPosY = srcPos.y;
            float srcPosZ = srcPos.z;

            float offsetX = offset.x;
            float offsetY = offset.y;
            float offsetZ = offset.z;

            if (srcPosX + offsetX > rightwest || srcPosX + offsetX < lefteast)
            {
                offset.x = 0;
            }
            
            if (srcPosY + offsetY > bottom)
            {
                offset.y = 0;

            }

            // Going below the minimum height cancels the whole move, pan included, and skips the z
            // check.
            if (srcPosY + offsetY < top)
            {
                offset.x = 0;
                offset.y = 0;
                offset.z = 0;
                return;
            }
            
            if (srcPosZ + offsetZ > rmost || srcPosZ + offsetZ < lRMost)
            {
                offset.z = 0;

            }
        }
    }
}
