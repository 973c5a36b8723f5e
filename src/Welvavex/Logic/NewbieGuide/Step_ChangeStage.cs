/*
 * Asks the current stage to move on to the stage type set in stage_type, then ends the step
 * immediately.
 */
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_ChangeStage : Step
    {
		public EStageType stage_type;

        public override void Enter()
        {
            base.Enter();

			StageMgr.GetInstance().GetCurStage().NextStage(stage_type);

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
