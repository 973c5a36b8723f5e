/*
 * Holds the guide for a timer's length before moving on. Enter starts a timer that calls TimerCB
 * and stores its id, and Exit removes that timer when one was created. When the timer fires, a
 * missing onTimeUp ends the step; otherwise the step ends only if onTimeUp returns true.
 */
using Welvavex.Base.Time;
using Welvavex.Base.Util;

namespace Welvavex.Logic.NewbieGuide
{
    // 延迟一段时间 在进行下一步操作
    public class Step_DelayTime : Step
    {
        public int delayTime
        {
            get { return _delayTime; }
            set { _delayTime = value; }
        }
        int timerId = -1;
        int _delayTime = 0;
        public Bool_Void onTimeUp;


        public override void Enter()
        {
            // A zero or negative delay ends the step at once and leaves timerId at -1, so Exit
            // skips Remove.
            if (0 >= _delayTime)
            {
                Exit();
                return;
            }

            TimerFactory.GetInstance().CreateAndStart(delayTime, TimerCB, out timerId, false);
        }

        public override void Exit()
        {
            if (timerId >= 0)
            {
                TimerFactory.GetInstance().Remove(timerId);
            }
            base.Exit();
        }

        private void TimerCB()
        {
            if (null == onTimeUp)
            {
                Exit();
                return;
            }

            if (onTimeUp())
            {
                Exit();
            }
        }
    }
}
