/*
 * Opens the frame given by _frame through the frame manager's ForwardFrame, then ends the step at
 * once without waiting for any input.
 */
using Welvavex.Base.UI;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_ActiveFrame : Step
    {
        public GUIFrameID _frame = GUIFrameID.eNone;

        public override void Enter()
        {
            base.Enter();
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)_frame, true);
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
