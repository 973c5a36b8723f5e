/*
 * Forwards to the frame in _frame and keeps the step running until the skip frame event fires.
 * Enter adds OnSkip to that event's handler slot and Exit removes it, so the step ends and stops
 * listening the first time skip is raised.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_ActiveNoviceFrame : Step
    {
        public GUIFrameID _frame = GUIFrameID.eNone;

        public override void Enter()
        {
            base.Enter();
            NoviceTeachingCardFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eNoviceTeachingCard) as
				NoviceTeachingCardFrame;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)_frame, true);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrameEventSkip] += OnSkip;
        }

        public override void Exit()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrameEventSkip] -= OnSkip;
            base.Exit();
        }

        private void OnSkip(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            Exit();
        }
    }
}
