/*
 * Waits for a GUI frame event and then ends the guide step. Enter adds OnEventCB to the
 * GUIEventMgr.funcs slot picked by frameEventId, and Exit removes it again. With no
 * onGUIFrameEvent set, the first event ends the step; otherwise the step ends only on an event for
 * which that callback returns true.
 */
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    //监听按钮事件
    public class Step_BtnClickEventListener : Step
    {
        public GUIFrameEventID frameEventId
        {
            get { return _frameEventId; }
            set { _frameEventId = value; }
        }

        GUIFrameEventID _frameEventId;

        public Bool_Void onGUIFrameEvent;

        public override void Enter()
        {
            base.Enter();
            GUIEventMgr.funcs[(int)_frameEventId] += OnEventCB;
            Logger.LogMsg("Step_BtnClickEventListener DebugSign");
        }

        public override void Exit()
        {
            GUIEventMgr.funcs[(int)_frameEventId] -= OnEventCB;
            base.Exit();
            Logger.LogMsg("Step_BtnClickEventListener Exit");
        }

        private void OnEventCB(GameObject go, UnityEngine.Object obj, string command)
        {
            if (null == onGUIFrameEvent)
            {
                Exit();
                return;
            }

            // A false result keeps the handler subscribed, so later events on the same slot are
            // checked again.
            if (onGUIFrameEvent())
            {
                Exit();
            }
        }
    }
}
