/*
 * Event data with no payload, identified only by EEventID.ePollFailed.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_PollFailed : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.ePollFailed;

		public Event_PollFailed()
			: base(EVENT_ID)
		{
		}
	}
}
