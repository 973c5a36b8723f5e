/*
 * Shows an optional guide hand on a UI child and waits for a GUI frame event before ending the
 * step. Enter subscribes OnEventCB to the GUIEventMgr.funcs slot for frameEventId, then creates
 * the hand under frame _frameID when hand_root names an existing child. Exit unsubscribes and
 * destroys the hand. An event ends the step when onGUIFrameEvent is missing or returns true.
 */
using System;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_ShowHandBtnClickEventListener : Step
    {
        public GUIFrameEventID frameEventId
        {
            get { return _frameEventId; }
            set { _frameEventId = value; }
        }

        GUIFrameEventID _frameEventId;

        public string hand_root = string.Empty;
        public int hand_side = 1;
        public GUIFrameID _frameID = GUIFrameID.eNone;
        GameObject hand = null;

        public Bool_Void onGUIFrameEvent;

        public override void Enter()
        {
            base.Enter();
            GUIEventMgr.funcs[(int)_frameEventId] += OnEventCB;

            GameObject parent = GUIFrameMgrFactory.GetInstance().GetFrame((int)_frameID).GetRoot();
            if (parent != null)
            {
                Transform ride = parent.transform.Find(hand_root);
                // Both checks must pass for a hand to appear; the event listener is active either
                // way.
                if (ride != null && !hand_root.Equals(string.Empty))
                {
                    hand = UICommonUtil.ShowHand(hand_root, ride, hand_side);
                }
            }
            Logger.LogMsg("Step_BtnClickEventListener DebugSign");
        }

        public override void Exit()
        {
            GUIEventMgr.funcs[(int)_frameEventId] -= OnEventCB;
            if (hand != null)
            {
                GameObject.Destroy(hand);
                hand = null;
            }
            Logger.LogMsg("Step_BtnClickEventListener Exit");
            base.Exit();
        }

        private void OnEventCB(GameObject go, UnityEngine.Object obj, string command)
        {
            if (null == onGUIFrameEvent)
            {
                Exit();
                return;
            }

            // A false result keeps the hand on screen and waits for the next event.
            if (onGUIFrameEvent())
            {
                Exit();
            }
        }
    }
}
