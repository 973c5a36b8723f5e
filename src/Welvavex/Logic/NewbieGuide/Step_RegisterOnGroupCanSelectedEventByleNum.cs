/*
 * Registers one StepCommon handler on the group-can-be-selected event, chosen by _leNum, and ends
 * immediately; the handler stays registered until Step_UnregisterOnGroupCanSelectedEventByleNum
 * runs with the same _leNum.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_RegisterOnGroupCanSelectedEventByleNum : Step
    {
        /// <summary>
        /// Only 0 through 5 select a handler; for example 3 registers OnGroupCanSelected3, while 6
        /// or -1 registers nothing, though the step still ends.
        /// </summary>
        public int _leNum = 0;

        public override void Enter()
        {
            base.Enter();

            // Zero maps to the cannot-be-selected handler rather than to a numbered one.
            if (_leNum == 0)
                IEventFactory.GetInstance().RegisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanNotSelected);
            if (_leNum == 1)
                IEventFactory.GetInstance().RegisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanSelected1);
            if (_leNum == 2)
                IEventFactory.GetInstance().RegisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanSelected2);
            if (_leNum == 3)
                IEventFactory.GetInstance().RegisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanSelected3);
            if (_leNum == 4)
                IEventFactory.GetInstance().RegisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanSelected4);
            if (_leNum == 5)
                IEventFactory.GetInstance().RegisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanSelected5);

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }

    }
}
