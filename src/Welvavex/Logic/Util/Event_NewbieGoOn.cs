/*
 * Event data with no payload, identified only by EEventID.eNewbieGoOn.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewbieGoOn : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eNewbieGoOn;

        public Event_NewbieGoOn() : base(EVENT_ID)
		{
		}
    }
}
