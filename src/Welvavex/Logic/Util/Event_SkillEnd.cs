/*
 * Event data with no payload, identified only by EEventID.eSkillEnd.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SkillEnd : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eSkillEnd;
        public Event_SkillEnd() : base(EVENT_ID)
		{
		}
    }
}
