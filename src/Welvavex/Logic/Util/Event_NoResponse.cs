/*
 * Event data with no payload, identified only by EEventID.eNoResponse.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_NoResponse : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eNoResponse;

		public Event_NoResponse()
			: base(EVENT_ID)
		{
		}
	}
}
