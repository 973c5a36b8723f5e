/*
 * Adds one StepCommon handler to the group-can-be-selected event and ends at once, so the handler
 * stays registered after the step is over. _suit picks the handler: zero, eDiamond and eHeart each
 * map to their own, and any other value registers nothing.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_RegisterOnGroupCanSelectedEvent : Step
    {
        public ESuit _suit;

        public override void Enter()
        {
            base.Enter();

            if (_suit == 0)
                IEventFactory.GetInstance().RegisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanNotSelected);
            if (_suit == ESuit.eDiamond)
                IEventFactory.GetInstance().RegisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupDaimondCanSelected);
            if (_suit == ESuit.eHeart)
                IEventFactory.GetInstance().RegisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupHeartCanSelected);

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }

    }
}
