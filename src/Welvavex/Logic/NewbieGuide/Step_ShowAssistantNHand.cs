//
// 非模态 不判断条件 写死的2手指 需三个参数
//

using System;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.UI;
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Shows the assistant pop-up, can put a hand on a UI child of another frame, and ends on a GUI
    /// frame event from GUIEventMgr.funcs. Exit unsubscribes, removes the hand and closes the
    /// pop-up unless click-to-deactivate is set.
    /// </summary>
    public class Step_ShowAssistantNHand : Step
    {
        bool lastUIInput = false;

        public int langTextId
        {
            get { return _langTextId; }
            set { _langTextId = value; }
        }

        public bool frameTransparent
        {
            get { return _frameTransparent; }
            set { _frameTransparent = value; }
        }

        public bool mClickToDeactive
        {
            get { return _clickToDeactive; }
            set { _clickToDeactive = value; }
        }

        public bool right;
        public bool show_mode;
        int _langTextId = 0;
        bool _frameTransparent = true;
        bool _clickToDeactive = false;

        /// <summary>
        /// Index into GUIEventMgr.funcs, used both to subscribe in Enter and to unsubscribe in
        /// Exit. Changing it while the step is active therefore leaves the handler attached to the
        /// old slot.
        /// </summary>
        public GUIFrameEventID frameEventId
        {
            get { return _frameEventId; }
            set { _frameEventId = value; }
        }

        GUIFrameEventID _frameEventId;

        /// <summary>
        /// Child path under the root of _frameID where the hand is shown; when it is left empty, no
        /// hand is made.
        /// </summary>
        public string hand_root = string.Empty;
        /// <summary>
        /// Passed unchanged to UICommonUtil.ShowHand.
        /// </summary>
        public int hand_side = 1;
        public GUIFrameID _frameID = GUIFrameID.eNone;
        GameObject hand = null;
        public Welvavex.Base.Util.Bool_Void onGUIFrameEvent;

        public override void Enter()
        {
            base.Enter();
            if (!right)
            {
                AssistantPopUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.AssistantPopUpFrame) as AssistantPopUpFrame;
                frame.SetText(langTextId);
                frame.mClickToDeactive = mClickToDeactive;

                // In non-modal mode the frame is also brought to the front after Active; the modal
                // path relies on ShowModal alone.
                if (!show_mode)
                {
                    GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.AssistantPopUpFrame);
                    GUIFrameMgrFactory.GetInstance().BringToFront((int)GUIFrameID.AssistantPopUpFrame, true);
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.AssistantPopUpFrame, true);
                }
            }
            else
            {
                AssistantPopUpRightFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.AssistantPopUpRightFrame) as AssistantPopUpRightFrame;
                frame.SetText(langTextId);
                frame.mClickToDeactive = mClickToDeactive;

                if (!show_mode)
                {
                    GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.AssistantPopUpRightFrame);
                    GUIFrameMgrFactory.GetInstance().BringToFront((int)GUIFrameID.AssistantPopUpRightFrame, true);
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.AssistantPopUpRightFrame, true);
                }
            }

            // Subscribed before the hand is placed, so the step listens for the event even when no
            // hand appears.
            GUIEventMgr.funcs[(int)_frameEventId] += OnEventCB;

            GameObject parent = GUIFrameMgrFactory.GetInstance().GetFrame((int)_frameID).GetRoot();
            if (parent != null)
            {
                // The hand appears only if the child is found and hand_root is not empty;
                // otherwise the step still waits for the event without a hand.
                Transform ride = parent.transform.Find(hand_root);
                if (ride != null && !hand_root.Equals(string.Empty))
                {
                    hand = UICommonUtil.ShowHand(hand_root, ride, hand_side);
                }
            }
        }

        public override void Exit()
        {
            GUIEventMgr.funcs[(int)_frameEventId] -= OnEventCB;
            // hand is reset to null after Destroy, so a second Exit does not destroy it again.
            if (hand != null)
            {
                GameObject.Destroy(hand);
                hand = null;
            }
            // With _clickToDeactive set, the pop-up stays open after the step ends.
            if (!_clickToDeactive)
            {
                if (!right)
                {
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.AssistantPopUpFrame);
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.AssistantPopUpRightFrame);
                }
            }

            base.Exit();
        }

        private void OnEventCB(GameObject go, UnityEngine.Object obj, string command)
        {
            // With no onGUIFrameEvent, the first event ends the step; otherwise the step ends only
            // when the callback returns true.
            if (null == onGUIFrameEvent)
            {
                Exit();
                return;
            }

            if (onGUIFrameEvent())
            {
                Exit();
            }
        }
    }
}
