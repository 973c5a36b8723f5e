/*
 * Calls BattleScene on the performance battle stage instance and ends the step right after that
 * call.
 */
using Welvavex.Logic.Stage;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_ShowBattleScene : Step
    {
        public override void Enter()
        {
            base.Enter();

            StageBattle_Perform.GetInstace().BattleScene();

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
