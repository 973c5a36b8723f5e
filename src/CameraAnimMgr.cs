/*
 * Attaches the main camera root under an animation anchor, has that anchor's CameraAnimTrigger
 * play a clip, and starts a timer that ends the shot. InitCamera must run first, because
 * GetInstance asserts and returns null until a camera root is set. The camera is reparented with
 * zeroed local position and rotation. When the timer fires, onCurCameraAnimEnd runs and the camera
 * is detached.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Base.Time;

public class CameraAnimMgr
{
    /// <summary>
    /// Invoked before the camera root is unparented, so handlers still see it under the animation
    /// anchor.
    /// </summary>
    public Void_Void onCurCameraAnimEnd;
    private static CameraAnimMgr instance = null;
    private CameraAnimMgr()
    {
    }

    /// <summary>
    /// Set only through InitCamera and never cleared here.
    /// </summary>
    private static GameObject curMainCameraRoot = null;
    
    public static void InitCamera(GameObject aCameraRoot)
    {
        curMainCameraRoot = aCameraRoot;
    }
    public static CameraAnimMgr GetInstance()
    {
        if (null == curMainCameraRoot)
        {
            Logger.Assert(false, "Call InitCameraRoot!");
            return null;
        }

        if (instance == null)
        {
            instance = new CameraAnimMgr();
        }
        return instance;
    }

    public int Play(CameraAnimType pType, string locName, string animName, Vector3 rootLoc)
    {
        GameObject obj = null;
        switch(pType)
        {
            case CameraAnimType.eCommon:
                obj = CameraAnimRoots.CommonRoot.transform.FindChild(locName).gameObject;
                break;
            case CameraAnimType.eSkill:
                // Moved before the child lookup so the named child, and the camera attached to it,
                // follow rootLoc.
                CameraAnimRoots.SkillRoot.transform.position = rootLoc;
                obj = CameraAnimRoots.SkillRoot.transform.FindChild(locName).gameObject;
                break;
        }
        // Returns the shot length in milliseconds, or 1 when a root is missing.
        return Play(obj, animName);
    }
    public int Play(GameObject aCameraAnimRoot, string animName)
    {
        if (null == aCameraAnimRoot)
        {
            Logger.Assert(false, "CameraAnimMgr.Play  aCameraAnimRoot is Null");
            return 1;
        }

        if (null == curMainCameraRoot)
        {
            Logger.Assert(false, "curMainCamera is Null!  ");
            return 1;
        }

        curMainCameraRoot.transform.parent = aCameraAnimRoot.transform;
        curMainCameraRoot.transform.localPosition = Vector3.zero;
        curMainCameraRoot.transform.localRotation = Quaternion.identity;
        
        CameraAnimTrigger trigger = aCameraAnimRoot.GetComponent(typeof(CameraAnimTrigger)) as CameraAnimTrigger;
        if (null != animName)
        {
            trigger.PlayCameraAnim(curMainCameraRoot, animName);
        }
      
        // Read after PlayCameraAnim, so a trigger that sets lifeTime from its clip decides the
        // timer length. With a null animName the stored value is used.
        float lifeTime = trigger.lifeTime;
        return StartPlay(lifeTime);
    }

    /// <summary>
    /// Static, so a new Play removes the previous shot's pending timer and only the latest end
    /// callback fires.
    /// </summary>
    private static int tempTimerId = -1;
    private int StartPlay(float lifeTime)
    {
        // Seconds are truncated to whole milliseconds: a lifeTime of 1.25 gives 1250.
        int duration = (int)(lifeTime * 1000.0f);
        TimerFactory.GetInstance().Remove(tempTimerId);
        TimerFactory.GetInstance().Create(duration, new Void_Void(OnTriggerDestruct), out tempTimerId, false, true, true);
        TimerFactory.GetInstance().Start(tempTimerId);
        return duration;
    }

    private void OnTriggerDestruct()
    {
        if (null == curMainCameraRoot)
        {
            return;
        }
        if( null != onCurCameraAnimEnd)
        {
            onCurCameraAnimEnd();
        }

        // Unparenting keeps the camera's current world pose; nothing restores its earlier
        // position.
        curMainCameraRoot.transform.parent = null;
    }
}
