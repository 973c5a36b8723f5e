/*
 * Event data carrying a target position as x and z floats, both starting at zero until the sender
 * sets them.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewbieMove2Target : EventDataBase 
    {
        public const int EVENT_ID = (int)EEventID.eNewbieMove2Target;
        public float x = 0f;
        public float z = 0f;
        public Event_NewbieMove2Target() : base(EVENT_ID)
		{
		}
    }
}
