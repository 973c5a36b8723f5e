/*
 * Identifier-only event data; the constructor body is empty, and the class adds no fields.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.Util
{
    public class Event_DefendTower : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eDefendTower;

        public Event_DefendTower() : base(EVENT_ID)
        {
           
        }
    }
}
