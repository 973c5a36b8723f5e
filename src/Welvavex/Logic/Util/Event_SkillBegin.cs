/*
 * Event data with no payload, identified only by EEventID.eSkillBegin.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_SkillBegin : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eSkillBegin;
        public Event_SkillBegin() : base(EVENT_ID)
		{
		}
    }
}
