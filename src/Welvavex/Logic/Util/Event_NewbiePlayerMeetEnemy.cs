/*
 * Identifier-only event data; the constructor forwards EEventID.eNewbiePlayerMeetEnemy and stores
 * nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewbiePlayerMeetEnemy : EventDataBase 
    {
        public const int EVENT_ID = (int)EEventID.eNewbiePlayerMeetEnemy;
        public Event_NewbiePlayerMeetEnemy() : base(EVENT_ID)
		{
		}
    }
}
