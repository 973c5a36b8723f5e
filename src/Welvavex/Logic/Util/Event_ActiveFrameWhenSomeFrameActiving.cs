/*
 * Event data with no fields of its own; it carries only the identifier taken from
 * EEventID.eActiveFrameWhenSomeFrameActiving.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_ActiveFrameWhenSomeFrameActiving : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eActiveFrameWhenSomeFrameActiving;
        public Event_ActiveFrameWhenSomeFrameActiving() : base(EVENT_ID)
        {
        }
    }
}
