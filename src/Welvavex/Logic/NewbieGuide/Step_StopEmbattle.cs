/*
 * Stops the battle data timer through BattleData.StopDataTimer and ends the step in the same call.
 */
using Welvavex.Logic.UData;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_StopEmbattle : Step
    {
        public override void Enter()
        {
            base.Enter();

			BattleData.GetInstance().StopDataTimer();

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
