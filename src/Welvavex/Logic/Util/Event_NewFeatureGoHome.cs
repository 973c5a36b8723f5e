/*
 * Identifier-only event data; the constructor forwards EEventID.eNewFeatureGoHome and stores
 * nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_NewFeatureGoHome : EventDataBase 
    {
        public const int EVENT_ID = (int)EEventID.eNewFeatureGoHome;
        public Event_NewFeatureGoHome() : base(EVENT_ID)
		{
		}
    }
}
