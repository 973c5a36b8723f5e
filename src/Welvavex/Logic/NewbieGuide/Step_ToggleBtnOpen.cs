/*
 * Calls TwGrpOpen on the home frame, fetched by GUIFrameID.HomeFrame, and finishes the step at
 * once; the frame must exist as a HomeFrame.
 */
using Welvavex.Base.UI;
using Welvavex.Logic.UI.Frame;


namespace Welvavex.Logic.NewbieGuide
{
    // 控制home 界面的右侧工具条的展开和收起
    public class Step_ToggleBtnOpen : Step
    {
        public override void Enter()
        {
            base.Enter();
            HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.HomeFrame) as HomeFrame;
            frame.TwGrpOpen();

            Exit();
        }

        public override void Exit()
        {

            base.Exit();
        }
    }
}
