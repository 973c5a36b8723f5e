/*
 * Stops or resumes game time for the guide through the eNewBie time-scale channel, then calls
 * ChangeAllSoldierSpeed on the current stage battle and finishes at once.
 */
using Welvavex.Logic.TimeClock;
using Welvavex.Logic.Stage;

// 时间的流逝
namespace Welvavex.Logic.NewbieGuide
{
    public class Step_PauseTime : Step
    {
        public bool timePauseOrRun
        {
            get { return _timePauseOrRun; }
            set { _timePauseOrRun = value; }
        }

        bool _timePauseOrRun = true;

        public override void Enter()
        {
            base.Enter();

            // true, the default, gives scale 0, and false gives scale 1.
            GameClock.GetInstance().SetCSharpTimeScale(EScaleTimeType.eNewBie, _timePauseOrRun ? 0 : 1);
            StageBattleFactory.GetCurStageBattle().ChangeAllSoldierSpeed();

            Exit();
        }
    }
}
