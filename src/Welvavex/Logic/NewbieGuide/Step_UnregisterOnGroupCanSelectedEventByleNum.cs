/*
 * Removes from the group-can-be-selected event the StepCommon handler that
 * Step_RegisterOnGroupCanSelectedEventByleNum adds for the same _leNum, then ends at once.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.NewbieGuide
{
    public class Step_UnregisterOnGroupCanSelectedEventByleNum : Step
    {
        /// <summary>
        /// Must equal the registering step's _leNum: 0 maps to the cannot-be-selected handler and 1
        /// to 5 to the numbered ones, so 2 removes OnGroupCanSelected2; any other value removes
        /// nothing.
        /// </summary>
        public int _leNum = 0;

        public override void Enter()
        {
            base.Enter();


            // The checks are independent, but a given value can match only one of them.
            if (_leNum == 0)
                IEventFactory.GetInstance().UnregisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanNotSelected);
            if (_leNum == 1)
                IEventFactory.GetInstance().UnregisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanSelected1);
            if (_leNum == 2)
                IEventFactory.GetInstance().UnregisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanSelected2);
            if (_leNum == 3)
                IEventFactory.GetInstance().UnregisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanSelected3);
            if (_leNum == 4)
                IEventFactory.GetInstance().UnregisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanSelected4);
            if (_leNum == 5)
                IEventFactory.GetInstance().UnregisterEvent((int)(EEventID.eOnGroupCanSelected), StepCommon.OnGroupCanSelected5);

            Exit();
        }

        public override void Exit()
        {
            base.Exit();
        }
    }
}
