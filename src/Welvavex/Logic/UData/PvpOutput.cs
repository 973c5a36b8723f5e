/*
 * Simulates on the client the periodic output of a PVP stage, writing directly into the stage's
 * outcome field. Start credits the output already earned, then arms a one-shot timer for the rest
 * of the current period. That timer's callback, OnFirstCb, produces one tick, removes itself and
 * arms a repeating timer with the full period that calls OnTimerCb. Each tick adds output_num
 * while the status is 1 and outcome is under capacity, then clamps the result to capacity.
 */
using System.Collections.Generic;
using Welvavex.Base.Util;
using Welvavex.Base.Event;
using Welvavex.Base.Time;

namespace Welvavex.Logic.UData
{
    public class PvpOutput
    {
        public delegate void OnChangeUI(int id);

        public event OnChangeUI onChangeHomeUI;

        private StageListData stage;

        private int tiemrId;

        private int timerId2;

        public PvpOutput(StageListData stage)
        {
            this.stage = stage;
        }

        public void Start()
        {
            // refill_duration appears to be in seconds and output_period in minutes; with period 5
            // and duration 1000, 1000/300 gives 3 outputs. This credit is clamped to capacity.
            int outputtimes = stage.pvpStageListData.refill_duration / (stage.stageInfoData.output_period * 60);
            if (stage.pvpStageListData.status == 1 && stage.pvpStageListData.outcome < stage.stageInfoData.output_capacity)
            {
                stage.pvpStageListData.outcome += outputtimes * stage.stageInfoData.output_num;
                if (stage.pvpStageListData.outcome > stage.stageInfoData.output_capacity)
                {
                    stage.pvpStageListData.outcome = stage.stageInfoData.output_capacity;
                }
            }
			//开计时器
            int time = (stage.stageInfoData.output_period * 60 - stage.pvpStageListData.refill_duration % (stage.stageInfoData.output_period * 60)) * 1000;
            TimerFactory.GetInstance().Create(time, new Void_Void(OnFirstCb), out tiemrId, false, false, false);
            TimerFactory.GetInstance().Start(tiemrId);
        }

        public void OnFirstCb()
        {
            OnTimerCb();
            TimerFactory.GetInstance().Remove(tiemrId);
			//add timer2
            int time2 = stage.stageInfoData.output_period * 60000;
            TimerFactory.GetInstance().Create(time2, new Void_Void(OnTimerCb), out timerId2, true, false, false);
            TimerFactory.GetInstance().Start(timerId2);
        }

        public void OnTimerCb()
        {
            if (stage.pvpStageListData.status == 1 && stage.pvpStageListData.outcome < stage.stageInfoData.output_capacity)
            {
                // Example: with capacity 10, outcome 9 and output_num 3, the sum is 12, which is
                // clamped to 10. A tick with outcome already at 10 adds nothing and dispatches no
                // event.
                stage.pvpStageListData.outcome += stage.stageInfoData.output_num;
                //更改HOME界面数值
                EventSystem.Instance().DispatchEvent("dynamicpvpstate", stage.stageInfoData.id);
                if (stage.pvpStageListData.outcome > stage.stageInfoData.output_capacity)
                {
                    stage.pvpStageListData.outcome = stage.stageInfoData.output_capacity;
                }
            }
        }
    }//PvpOutput
}
