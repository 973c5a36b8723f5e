/*
 * Event data carrying a stage id, which stays zero until the sender assigns it.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.Util
{
    public class Event_LevelClear : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eLevelClear;
        public int stageId = 0;

        public Event_LevelClear() : base(EVENT_ID)
        {
        }
    }
}
