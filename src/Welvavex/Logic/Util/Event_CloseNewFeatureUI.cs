/*
 * Event data with no payload; its only content is the identifier passed to the base constructor.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
    public class Event_CloseNewFeatureUI : EventDataBase
    {
        public const int EVENT_ID = (int)EEventID.eCloseNewFeatureUI;

        public Event_CloseNewFeatureUI() : base(EVENT_ID)
		{
		}
    }
}
