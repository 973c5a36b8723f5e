// 
//助手浮现
using Welvavex.Logic.UI.Frame;
using Welvavex.Base.UI;
using Welvavex.Base.Event;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
	/// <summary>
	/// Shows the assistant pop-up with a text id and stays active until that frame reports it was
	/// deactivated; unlike the hand steps, Exit never closes the frame itself.
	/// </summary>
	public class Step_ShowAssistantFrame : Step
	{
        /// <summary>
        /// UI input state saved when the frame becomes active and restored when it closes.
        /// </summary>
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

        /// <summary>
        /// Selects AssistantPopUpRightFrame when true and AssistantPopUpFrame otherwise.
        /// </summary>
        public bool right;
        /// <summary>
        /// true opens the frame through ShowModal, and false through a plain Active.
        /// </summary>
        public bool show_mode;
        int _langTextId = 0;
        bool _frameTransparent = true;
        bool _clickToDeactive = false;

        public override void Enter()
        {
            base.Enter();
            if (!right)
            {
                AssistantPopUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.AssistantPopUpFrame) as AssistantPopUpFrame;
                frame.SetText(langTextId);
                frame.mClickToDeactive = mClickToDeactive;

                if (!show_mode)
                {
                    GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.AssistantPopUpFrame);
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
                }
                else
                {
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.AssistantPopUpRightFrame, true);
                }
            }

            // Every GUI notice arrives through this one registration, and OnGuiNoticeCB filters
            // them by frame id.
            IEventFactory.GetInstance().RegisterEvent((int)EEventID.eGuiNotice, OnGuiNoticeCB);
        }

        public override void Exit()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)EEventID.eGuiNotice, OnGuiNoticeCB);

            base.Exit();
        }

        /// <summary>
        /// Ends the step after the deactive notice; only OnGuiNoticeCB calls it.
        /// </summary>
        private void OnAsseistantFrameAfterDeactived()
        {
            Welvavex.Base.Util.Logger.LogMsg("OnAsseistantFrameAfterDeactived111");
            Exit();
        }

        /// <summary>
        /// Reacts only to notices whose frameId equals askSign and whose frame can be fetched;
        /// other notice types fall through the switch with no effect.
        /// </summary>
        private void OnGuiNoticeCB(Welvavex.Base.Event.EventDataBase data)
        {
            Event_GuiNotice evt = (Event_GuiNotice)data;
            if (null == evt)
            {
                return;
            }

            // askSign is 62 by default and 93 when right is set; the same number both filters
            // notices and fetches the frame.
            int askSign = 62;
            if (right)
            {
                askSign = 93;
            }

            if (evt.frameId != askSign)
            {
                return;
            }

            Base.UI.GUIFrame frame = Base.UI.GUIFrameMgrFactory.GetInstance().GetFrame(askSign);
            if (null == frame)
            {
                return;
            }

            switch (evt.noticeType)
            {
                case EGuiNoticeType.eAfterFrameActive:
                    {

                        // Saves whether input was on, then forces it on while the frame is shown.
                        lastUIInput = Welvavex.Logic.UI.UIUtil.IsUIInputEnabled();
                        Welvavex.Logic.UI.UIUtil.EnableUIInput(true);
                    }
                    break;
                case EGuiNoticeType.eAfterFrameDeactive:
                    {
                        // Puts input back to the saved value before ending the step. If no active
                        // notice came first, lastUIInput is still false, so input is turned off.
                        Welvavex.Logic.UI.UIUtil.EnableUIInput(lastUIInput);
                        OnAsseistantFrameAfterDeactived();
                    }
                    break;
            }
        }
}
}
