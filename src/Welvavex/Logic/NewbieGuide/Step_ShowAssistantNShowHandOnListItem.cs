/*
 * Shows the assistant popup with the text for langTextId, puts a hand marker on item _index of the
 * list named list_name under root, and waits for the GUI frame event in frameEventId. Each firing
 * of that event ends the step if onGUIFrameEvent is unset or returns true; otherwise the step
 * keeps waiting. Exit unsubscribes, destroys the hand and logs, but leaves the popup frame as it
 * is.
 */
using UnityEngine;
using Welvavex.Base.UI;
using Welvavex.Base.Time;
using Welvavex.Logic.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.Res;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_ShowAssistantNShowHandOnListItem : Step
    {
        public bool right = false;
        public bool show_mode = false;
        public string list_name = string.Empty;
        public int _index = 1;
        public string root = string.Empty;

        private int _langTextId = 0;
        private bool _clickToDeactive = false;

        private bool lastUIInput = false;

        /// <summary>
        /// Optional completion test run on each event; null means the first event is enough.
        /// </summary>
        public Base.Util.Bool_Void onGUIFrameEvent;
        public float w;
        public float h;
        public float z;

        private GameObject hand = null;

        private bool _frameTransparent = true;
        /// <summary>
        /// Index into GUIEventMgr.funcs; Exit removes the handler from whatever slot this holds at
        /// that time, so it must not change while the step is running.
        /// </summary>
        private GUIFrameEventID _frameEventId = GUIFrameEventID.eNone;
        
        public int langTextId
        {
            set { this._langTextId = value; }
            get { return _langTextId; }
        }
        public bool frameTransparent
        {
            get { return _frameTransparent; }
            set { this._frameTransparent = value; }
        }
        public bool mClickToDeactive
        {
            set { this._clickToDeactive = value; }
            get { return _clickToDeactive; }
        }
        public GUIFrameEventID frameEventId
        {
            get { return _frameEventId; }
            set { _frameEventId = value; }
        }

        public override void Enter()
        {
            base.Enter();

            if (!right)
            {
                AssistantPopUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eAssistantPopUp) as AssistantPopUpFrame;
                frame.SetText(langTextId);
                frame.mClickToDeactive = mClickToDeactive;
                if (!show_mode) GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eAssistantPopUp);
                else GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eAssistantPopUp, true);
            }
            else
            {
                AssistantPopUpRightFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eAssistantPopUpRight) as AssistantPopUpRightFrame;
                frame.SetText(langTextId);
                frame.mClickToDeactive = mClickToDeactive;
                if (!show_mode) GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eAssistantPopUpRight);
                else GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eAssistantPopUpRight, true);
            }

            GUIEventMgr.funcs[(int)_frameEventId] += OnEventCB;

            // w, h, z and root are passed straight to ManageList; the object it returns belongs to
            // this step and is destroyed in Exit.
            hand = UI.Frame.UICommonUtil.ManageList(_index, list_name, w, h, z, root);
        }

        public override void Exit()
        {
            GUIEventMgr.funcs[(int)_frameEventId] -= OnEventCB;
            
            if (hand != null)
            {
                Destroy(hand);
                hand = null;
            }

            Base.Util.Logger.LogMsg("Step_BtnClickEventListener Exit");
            base.Exit();
        }

        private void OnEventCB(GameObject go, UnityEngine.Object obj, string command)
        {
            if (onGUIFrameEvent == null)
            {
                Exit();
                return;
            }
            // Returning false keeps the hand and the subscription in place for the next event.
            if (onGUIFrameEvent())
            {
                Exit();
            }
        }
    }
}
