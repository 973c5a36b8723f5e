/*
 * Identifier-only event data; the constructor forwards EEventID.eEnemyHerosAllDead and stores
 * nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_EnemyHerosAllDead : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eEnemyHerosAllDead;

        public Event_EnemyHerosAllDead() : base(EVENT_ID)
        {
           
        }
    }
}
