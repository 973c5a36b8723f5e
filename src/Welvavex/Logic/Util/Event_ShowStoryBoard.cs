/*
 * Identifier-only event data; the constructor forwards EEventID.eShowStoryBoard and stores nothing
 * else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_ShowStoryBoard : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eShowStoryBoard;
        public Event_ShowStoryBoard() : base(EVENT_ID)
		{
		}
    }
}
