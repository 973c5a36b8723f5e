/*
 * A lazily created singleton moves the battle camera toward a center object supplied by a
 * CenterOfLegionMono component, which lives on a scene object found by name. Begin finds or adds
 * that component, hands it the tracked objects and registers Update as its callback. On each
 * Update that is not paused, the camera steps toward the center at FollowSpeed scaled by the
 * clock's time scale, and copies the center's rotation, but only while the squared distance
 * exceeds the view range. Resuming from a pause holds the camera for WaitingTime seconds and then
 * follows at the fast speed. SetBattleCamera must run before Begin, and Stop ends with Destroy,
 * which drops the camera and the singleton.
 */
using System;
using System.Collections.Generic;

using Welvavex.Base.Util;
using Welvavex.Base.Time;
using UnityEngine;
using Logger = Welvavex.Base.Util.Logger;

namespace Welvavex.Game.CameraControl.Impl
{
    /// <summary>
    /// 摄像机控制器 - 战斗用  算法—— 解耦式的摄像机跟随 具体行为航线设计在 FollowTargetCamera
    /// </summary>
    public class CameraControler_Battle : ICameraControler
    {
        /// <summary>
        /// Distance moved per update while following. FAST_CHANGE_SPEED replaces it after CatchAim
        /// or after the resume wait, and IsAimOutOfRang restores the normal speed once the camera
        /// is back in range.
        /// </summary>
        public const float FOLLOWSPEED = 0.35f;
        public const float FAST_CHANGE_SPEED = 5f;

        /// <summary>
        /// Both ranges are compared with the squared camera-to-center distance, so 50 means about
        /// 7.07 units and 20 about 4.47 units. The smaller value is used while chasing, so a camera
        /// that starts moving at 7.07 units keeps going until it is within 4.47.
        /// </summary>
        public const float ABSOLUTE_POS = 20;
        public const float CAM_VIEW_RANG = 50f;

        /// <summary>
        /// 视野范围
        /// </summary>
        public float Cam_View_Rang = CAM_VIEW_RANG;

        public float FollowSpeed = FOLLOWSPEED;

        /// <summary>
        /// Seconds to hold the camera after Pause(false); Waiting counts this down with the clock's
        /// system delta time.
        /// </summary>
        public float WaitingTime = 3f;

        string camControlerGoName = "CamMoveControler";

        //摄像机
        GameObject camCache ;

        /// <summary>
        /// Starts true, so Update does nothing until Begin clears it.
        /// </summary>
        bool pause;

        int updateDelta;
        FollowTargetCamera ftc;

        GameObject tempCamFollowGo;
        CenterOfLegionMono centerMono;

        static CameraControler_Battle instance;

        List<GameObject> gos;

        Vector3 curCamVec;

        /// <summary>
        /// wait until waitTime equal 0
        /// </summary>
        float waitTime = -1;

        private CameraControler_Battle()
        {
            pause = true;
        }

        /// <summary>
        /// Creates the controller on the first call. After Destroy clears the reference, the next
        /// call builds a fresh, paused controller that needs SetBattleCamera again.
        /// </summary>
        public static CameraControler_Battle GetInstance()
        {
            if (null == instance)
            {
                instance = new CameraControler_Battle();
            }
            return instance;
        }

        /// <summary>
        /// The battle camera must already be set; without it Begin only asserts and returns. The
        /// immediate Update moves the camera once before any callback from the center component.
        /// imme additionally runs ManualFresh, which switches to the fast speed when the center is
        /// out of range.
        /// </summary>
        public void Begin(bool imme,bool offense)
        {
            Logger.LogMsg(" CameraControl Begin!! ");
            waitTime = -1;

            if (null == camCache)
            {
                Logger.Assert(false, " CameraControl begin failed! camChe is Null! ");
                return;
            }

            // Needs a scene object named by camControlerGoName; it hosts the center component that
            // then calls Update through AttachUpdate.
            FreshTempFollowGo();
            centerMono.Begin(offense);
            centerMono.AttachUpdate(Update);
            pause = false;

            Update();
            
            if (imme)
            {
                ManualFresh();
            }
        }

        public void Stop()
        {
            Logger.LogMsg(" CameraControl Stop!! ");

            centerMono.Stop();
            pause = true;
            waitTime = -1;
            Destroy();
        }

        public void Pause(bool pause)
        {
            Logger.LogMsg(" CameraControl Pause!! ");
            this.pause = pause;
            // Pausing resets the FollowTargetCamera on the camera, which is looked up once and
            // cached. Resuming arms the WaitingTime countdown, so the camera holds still before it
            // moves again at the fast speed.
            if (pause)
            {
                if (null == ftc && null != camCache)
                {
                    ftc = camCache.GetComponent(typeof(FollowTargetCamera)) as FollowTargetCamera;
                }

                if (null != ftc)
                {
                    ftc.ReSet();
                }
            }
            else
            {
                waitTime = WaitingTime;
            }
        }

        /// <summary>
        /// Ignores a GameObject already in the list. Each new one is pushed to the center component
        /// through FreshTempFollowGo, which needs the named scene object to exist.
        /// </summary>
        public void SetGos(GameObject go)
        {
            if (null == gos)
            {
                gos = new List<GameObject>();
            }

            if (gos.Contains(go))
            {
                Logger.LogMsg(" SetGos go:[" + go.name + "] already exsit!");
                return;
            }

            gos.Add(go);
            FreshTempFollowGo();
        }

        public void SetBattleCamera(GameObject cam)
        {
            camCache = cam;
        }

        public GameObject GetBattleCamera()
        {
            return camCache;
        }

        public void SetCameraFreshTime(int delta)
        {
            updateDelta = delta;
        }

        /// <summary>
        /// Acts only when the center is already outside the view range; CatchAim then switches to
        /// the fast speed and the narrow range.
        /// </summary>
        public void ManualFresh()
        {
            if (IsAimOutOfRang())
            {
                CatchAim();
            }
        }

        /// <summary>
        /// The scene object and its component are looked up once and cached, and the component is
        /// added when the object lacks one. gos may still be null here if SetGos has not been
        /// called.
        /// </summary>
        void FreshTempFollowGo()
        {
            if (null == tempCamFollowGo)
            {
                tempCamFollowGo = GameObject.Find(camControlerGoName);
            }

            if (null == centerMono)
            {
                centerMono = tempCamFollowGo.GetComponent(typeof(CenterOfLegionMono)) as CenterOfLegionMono;
            }

            if (null == centerMono)
            {
                centerMono = tempCamFollowGo.AddComponent(typeof(CenterOfLegionMono)) as CenterOfLegionMono;
            }

            centerMono.UpdateItems(gos);
        }

        void CatchAim()
        {
            if (null == ftc)
            {
                ftc = camCache.GetComponent(typeof(FollowTargetCamera)) as FollowTargetCamera;
            }

            Logger.LogMsg(" CatchAnim! ");

            curCamVec = centerMono.GetCurCenter().transform.position - camCache.transform.position;

            FollowSpeed = FAST_CHANGE_SPEED;

            Cam_View_Rang = ABSOLUTE_POS;
        }

        /// <summary>
        /// 视野转移 判断是否脱离视野
        /// </summary>
        bool IsAimOutOfRang()
        {
            GameObject go = centerMono.GetCurCenter();

            // Squared distance against Cam_View_Rang: with the normal range 50, a center 8 units
            // away gives 64 > 50, so the camera is out of range.
            if ((camCache.transform.position - go.transform.position).sqrMagnitude > Cam_View_Rang)
            {
                // Narrowing to 20 on every out-of-range check keeps the chase going until the
                // squared distance drops to 20 or less.
                Cam_View_Rang = ABSOLUTE_POS;
                 return true;
            }

            // Back in range, the normal speed and the wide range are restored.
            FollowSpeed = FOLLOWSPEED;
            Cam_View_Rang = CAM_VIEW_RANG;
            return false;
        }

        void Update()
        {
            UpdateCamPos();
        }

        /// <summary>
        /// 视野转移过程
        /// </summary>
        void UpdateCamPos()
        {
            if (true == pause)
            {
                return;
            }

            if (IsAimOutOfRang())
            {
                curCamVec = centerMono.GetCurCenter().transform.position - camCache.transform.position;
            }
            else
            {
                // In range the camera stays put and Waiting is not called, so a pending resume
                // countdown only runs down while the center is out of range.
                curCamVec = Vector3.zero;
                return;
            }

            if (Waiting())
            {
                return;
            }

            // The step length is FollowSpeed times the clock's time scale and does not depend on
            // distance. At scale 1 the camera moves 0.35 units per update, or 5 after a fast
            // switch, along the normalized direction to the center.
            Vector3 forwardVec = curCamVec.normalized * FollowSpeed * Clock.GetInstance().GetCShapeTimeScale();
            // A zero time scale gives a zero step, so neither position nor rotation changes.
            if (Vector3.zero != forwardVec)
            {
                camCache.transform.position += forwardVec;
                camCache.transform.rotation = centerMono.GetCurCenter().transform.rotation;
            }
        }

        /// <summary>
        /// waitTime is -1 when no wait is pending, positive while counting down, and 0 for one call
        /// after the count ends. Example: with WaitingTime 3 and deltas of 0.5, six calls return
        /// true until waitTime reaches 0 (a negative result is clamped to 0). The seventh call sets
        /// the fast speed, sets waitTime to -1 and returns false.
        /// </summary>
        bool Waiting()
        {
            if (0 < waitTime)
            {
                waitTime -= Clock.GetInstance().SysDeltaTimeSec;
                if (0 > waitTime)
                {
                    waitTime = 0;
                }

                return true;
            }

            if (0 == waitTime)
            {
                FollowSpeed = FAST_CHANGE_SPEED;
                waitTime = -1;
            }
            
            return false;
        }

        /// <summary>
        /// Clears the center component's state and drops the camera, the cached follow component
        /// and the singleton reference. GetInstance never returns this object again.
        /// </summary>
        public void Destroy()
        {
            if (null != centerMono)
            {
                centerMono.Clear();
            }
            camCache = null;
            ftc = null;
            pause = false;
            instance = null;
        }
    }
}
