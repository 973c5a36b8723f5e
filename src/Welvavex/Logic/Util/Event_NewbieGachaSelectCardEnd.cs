/*
 * Identifier-only event data; the constructor forwards EEventID.eNewbieGachaSelectCardEnd and
 * stores nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewbieGachaSelectCardEnd : EventDataBase 
    {
        public const int EVENT_ID = (int)EEventID.eNewbieGachaSelectCardEnd;
        public Event_NewbieGachaSelectCardEnd() : base(EVENT_ID)
		{
		}
    }
}
