/*
 * Pauses the battle data timer through BattleData.PauseTime and ends the step in the same call.
 */
using Welvavex.Logic.UData;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_PauseEmbattle : Step
    {
        public override void Enter()
        {
            base.Enter();
			BattleData.GetInstance().PauseTime();
            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
