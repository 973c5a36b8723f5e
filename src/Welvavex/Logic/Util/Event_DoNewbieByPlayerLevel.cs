/*
 * Event data carrying an unlock level that is held as a string and stays empty until the sender
 * sets it.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_DoNewbieByPlayerLevel : EventDataBase 
    {
        public const int EVENT_ID = (int)EEventID.eDoNewbieByPlayerLevel;
        public string unlock_level = string.Empty;
        public Event_DoNewbieByPlayerLevel() : base(EVENT_ID)
		{
		}
    }
}
