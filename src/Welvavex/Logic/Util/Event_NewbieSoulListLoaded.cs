/*
 * Identifier-only event data; the constructor forwards EEventID.eNewbieSoulListLoaded and stores
 * nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewbieSoulListLoaded : EventDataBase 
    {
        public const int EVENT_ID = (int)EEventID.eNewbieSoulListLoaded;
        public Event_NewbieSoulListLoaded() : base(EVENT_ID)
		{
		}
    }
}
