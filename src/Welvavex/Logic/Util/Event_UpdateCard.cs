/*
 * Event data carrying a hero id, which the sender sets after construction.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_UpdateCard : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eUpdateCard;
        public int hero_id;
        public Event_UpdateCard()
            : base(EVENT_ID)
        {

        }
    }
}
