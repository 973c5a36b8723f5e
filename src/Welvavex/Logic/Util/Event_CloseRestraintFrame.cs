/*
 * Event data with no payload; its only content is the identifier passed to the base constructor.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_CloseRestraintFrame : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eCloseRestraintFrame;

        public Event_CloseRestraintFrame() : base(EVENT_ID)
		{
		}
    }
}
