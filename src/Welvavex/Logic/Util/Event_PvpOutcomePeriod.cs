/*
 * Identifier-only event data; the constructor forwards EEventID.ePvpOutcomePeriod and adds no
 * fields.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_PvpOutcomePeriod : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.ePvpOutcomePeriod;

        public Event_PvpOutcomePeriod()
            : base(EVENT_ID)
        {
        }
    }
}
