/*
 * Identifier-only event data; the constructor forwards EEventID.eNewbieDialogueEnd and stores
 * nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewbieDialogueEnd : EventDataBase 
    {
        public const int EVENT_ID = (int)EEventID.eNewbieDialogueEnd;
        public Event_NewbieDialogueEnd() : base(EVENT_ID)
		{
		}
    }
}
