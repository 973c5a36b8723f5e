/*
 * Event data carrying the id of a guide, which the only constructor requires.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_GuideEnd : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eGuideEnd;
        public int guidId;
        public Event_GuideEnd(int aGuidId) : base(EVENT_ID)
        {
            guidId = aGuidId;
        }
    }
}
