/*
 * Hands the performance battle stage instance to StageBattleFactory, then moves the current stage
 * to that type and ends at once; the factory is set first so it is already in place when the stage
 * changes.
 */
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_ChangeStage2BattleShow : Step
    {
        public Step_ChangeStage2BattleShow()
        {
            
        }

        public override void Enter()
        {
            base.Enter();
            StageBattleFactory.SetStageBattle((StageBattle)StageMgr.GetInstance().GetStageInstanceByType(EStageType.eStageBattle_Perform));
            StageMgr.GetInstance().GetCurStage().NextStage(EStageType.eStageBattle_Perform);

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
