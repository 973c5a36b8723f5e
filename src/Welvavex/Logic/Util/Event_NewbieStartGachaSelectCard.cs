/*
 * Identifier-only event data; the constructor forwards EEventID.eNewbieStartGachaSelectCard and
 * stores nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewbieStartGachaSelectCard : EventDataBase 
    {
        public const int EVENT_ID = (int)EEventID.eNewbieStartGachaSelectCard;
        public Event_NewbieStartGachaSelectCard() : base(EVENT_ID)
		{
		}
    }
}
