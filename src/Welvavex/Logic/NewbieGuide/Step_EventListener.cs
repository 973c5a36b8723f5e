/*
 * Waits for one event id from IEventFactory and then ends the guide step. Enter exits at once for
 * ids not strictly between eBegin and eEnd; otherwise it registers OnEventCB, and Exit unregisters
 * it. A received event ends the step when onReceiveEvent is missing or returns true, and a false
 * result keeps the step waiting for the next event.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
    // 监听某个事件
    public class Step_EventListener : Step
    {
        public Bool_EventDataBase onReceiveEvent;
        public EEventID desEventId
        {
            get { return _desEventId; }
            set { _desEventId = value; }
        }

        EEventID _desEventId;

        public Step_EventListener()
        {
            
        }

        public Step_EventListener(EEventID evtId)
        {
            _desEventId = evtId;
        }

        public override void Enter()
        {
            base.Enter();
            if (EEventID.eBegin >= _desEventId || _desEventId >= EEventID.eEnd)
            {
                Exit();
                return;
            }

            IEventFactory.GetInstance().RegisterEvent((int)desEventId, OnEventCB);
        }

        public override void Exit()
        {
            IEventFactory.GetInstance().UnregisterEvent((int)desEventId, OnEventCB);
            base.Exit();
        }

        private void OnEventCB(EventDataBase data)
        {
            if (null == onReceiveEvent)
            {
                Exit();
                return;
            }

            if (onReceiveEvent(data))
            {
                Exit();
            }
        }
    }
}
