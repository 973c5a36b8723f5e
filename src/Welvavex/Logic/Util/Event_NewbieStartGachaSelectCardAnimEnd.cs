/*
 * Identifier-only event data; the constructor forwards EEventID.eNewbieStartGachaSelectCardAnimEnd
 * and stores nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewbieStartGachaSelectCardAnimEnd : EventDataBase 
    {
        public const int EVENT_ID = (int)EEventID.eNewbieStartGachaSelectCardAnimEnd;
        public Event_NewbieStartGachaSelectCardAnimEnd() : base(EVENT_ID)
		{
		}
    }
}
