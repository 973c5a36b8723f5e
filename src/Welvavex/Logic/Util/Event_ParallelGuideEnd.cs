/*
 * Event data carrying a guide id that the only constructor requires; it has the same shape as
 * Event_GuideEnd but its own identifier.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_ParallelGuideEnd : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eParallelGuideEnd;
        public int guidId;
        public Event_ParallelGuideEnd(int aGuidId) : base(EVENT_ID)
        {
            guidId = aGuidId;
        }
    }
}
