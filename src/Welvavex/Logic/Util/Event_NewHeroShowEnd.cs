/*
 * Identifier-only event data; the constructor body is empty, and the class adds no fields.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewHeroShowEnd : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eNewHeroShowEnd;

        public Event_NewHeroShowEnd() : base(EVENT_ID)
        {
           
        }
    }
}
