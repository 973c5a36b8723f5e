/*
 * Removes the StepCommon handler that Step_RegisterOnGroupCanSelectedEvent adds for the same
 * _suit, then ends at once. Zero, eDiamond and eHeart each select their handler; any other value
 * removes nothing, so _suit must match the value used when registering.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_UnregisterOnGroupCanSelectedEvent : Step
    {
        public ESuit _suit;

        public override void Enter()
        {
            base.Enter();

            if (_suit == 0)
                IEventFactory.GetInstance().UnregisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanNotSelected);
            if (_suit == ESuit.eDiamond)
                IEventFactory.GetInstance().UnregisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupDaimondCanSelected);
            if (_suit == ESuit.eHeart)
                IEventFactory.GetInstance().UnregisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupHeartCanSelected);

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }

    }
}
