/*
 * Shows the frame in _frame modally through ShowModal and ends the step immediately, without
 * waiting for that frame to close.
 */
using Welvavex.Base.UI;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_ShowModeFrame : Step
    {
        public GUIFrameID _frame = GUIFrameID.eNone;

        public override void Enter()
        {
            base.Enter();
            GUIFrameMgrFactory.GetInstance().ShowModal((int)_frame, true);
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
