/*
 * A step that ends once a given frame is active. On entry it listens for GUI notices and also
 * checks the frame at once, because it may already be up. Either path runs the callback and then
 * Exit, which removes the listener before the step manager moves on.
 */
using Welvavex.Base.Event;
using Welvavex.Base.UI;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// Waits until the destination frame has been activated, calls onDestFrameAfterActived and
    /// ends.
    /// </summary>
    public class Step_FrameOpenListener : Step
    {
        /// <summary>
        /// A frame id as the guides write it: a GUIFrameID or its plain number.
        /// </summary>
        public struct FrameId
        {
            /// <summary>
            /// 0 when the FrameId was never assigned.
            /// </summary>
            private int id;

            public static implicit operator FrameId(int aId)
            {
                FrameId f;
                f.id = aId;
                return f;
            }

            /// <summary>
            /// Goes through the int conversion, so both kinds of id hold the same number.
            /// </summary>
            public static implicit operator FrameId(GUIFrameID aId)
            {
                return (int)aId;
            }

            public static implicit operator int(FrameId f)
            {
                return f.id;
            }

            public override string ToString()
            {
                return id.ToString();
            }
        }

        public FrameId destFrameId;
        public Void_Void onDestFrameAfterActived;

        public Step_FrameOpenListener()
        {
        }

        public Step_FrameOpenListener(GUIFrameID aDestFrameId)
        {
            destFrameId = aDestFrameId;
        }

        public override void Enter()
        {
            base.Enter();
            // Registered before the immediate check, so Exit always has a handler to remove, even
            // when the frame is already active.
            IEventFactory.GetInstance().RegisterEvent((int)EEventID.eGuiNotice, OnGuiNoticeCB);
            // A guide that starts where the one before it ended finds the frame already up.
            GUIFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(destFrameId);
            if (null != frame && frame.IsActive())
            {
                OnDestFrameActived();
            }
        }

        public override void Exit()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)EEventID.eGuiNotice, OnGuiNoticeCB);
            base.Exit();
        }

        private void OnGuiNoticeCB(EventDataBase data)
        {
            Event_GuiNotice evt = data as Event_GuiNotice;
            // Only after-activation notices for this frame id count; any other notice leaves the
            // step waiting.
            if (null == evt || evt.noticeType != EGuiNoticeType.eAfterFrameActive || evt.frameId != (int)destFrameId)
            {
                return;
            }
            OnDestFrameActived();
        }

        /// <summary>
        /// The callback runs before Exit, so its effects are in place before the next step is
        /// entered.
        /// </summary>
        private void OnDestFrameActived()
        {
            if (null != onDestFrameAfterActived)
            {
                onDestFrameAfterActived();
            }
            Exit();
        }
    }
}
