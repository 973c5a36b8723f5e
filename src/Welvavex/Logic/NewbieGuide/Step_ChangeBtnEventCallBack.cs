//change button's event function base on GUIFrameEvent's id
using System;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    //更改按钮回调
    public class Step_ChangeBtnEventCallBack : Step
    {

        /// <summary>
        /// Frame whose root is searched for the button named by name.
        /// </summary>
        public GUIFrameID curFrameId;
        /// <summary>
        /// Called once, if set, when the redirected button is clicked; the step ends after it
        /// either way.
        /// </summary>
        public Void_Void newBtnEventCb;
        public string name = string.Empty;
        public Step_ChangeBtnEventCallBack()
        {

        }

        /// <summary>
        /// Each failed lookup ends the step at once without subscribing: an empty name, a missing
        /// frame, a missing child or a missing BtnMonoHandler.
        /// </summary>
        public override void Enter()
        {
            if (string.IsNullOrEmpty(name))
            {
                Exit();
                return;
            }
            GUIFrame currentFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)curFrameId);
            if (currentFrame == null)
            {
                Logger.Assert(false, " frame is Null! ofr frameid :" + curFrameId);
                Exit();
                return;
            }
            GameObject curUI = currentFrame.GetRoot();

            Transform target = curUI.transform.FindChild(name);
            if (null == target)
            {
                Logger.Assert(null != curUI, this.GetType().ToString() + " the " + name + "  not be found!");
                Exit();
                return;
            }

            curUI = target.gameObject;
            BtnMonoHandler handler = curUI.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            if (null == handler)
            {
                Logger.Assert(null != handler, this.GetType().ToString() + " the " + name + "  not be found the comp: BtnMonoHandler!");
                Exit();
                return;
            }

            // Redirects the button's clicks to the guide's event slot; Exit does not set eventID
            // back, so the button keeps sending eNewBieGuideBtnEvent after the step ends.
            handler.eventID = GUIFrameEventID.eNewBieGuideBtnEvent;
            // Every button redirected this way shares this slot, so an event from any of them ends
            // the step.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNewBieGuideBtnEvent] += NewBieGuideBtnEvent;
        }
        private void NewBieGuideBtnEvent(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // 新手引导的一些按钮操作type
            if (null != newBtnEventCb)
            {
                newBtnEventCb();
            }
            Exit();
        }
        public override void Exit()
        {
            // This removal has no effect after an early exit, because removing a delegate that was
            // never added leaves the invocation list unchanged.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eNewBieGuideBtnEvent] -= NewBieGuideBtnEvent;
            base.Exit();
        }
    }
}
