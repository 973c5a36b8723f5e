/*
 * Event data whose only payload is a public ESuit field; the constructor leaves it unset for the
 * sender to fill in.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Util
{
    public class Event_HeroArrivedTarget : EventDataBase
    {
        public ESuit _suit;
        public const int EVENT_ID = (int)EEventID.eHeroArrivedTarget;
        public Event_HeroArrivedTarget() : base(EVENT_ID)
		{
		}
    }
}
