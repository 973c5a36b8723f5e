/*
 * Event data carrying a boolean ping result and an integer result type, both set by the sender.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_PingResult : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.ePingEnd;
		public int resultType;
		public bool result;

		public Event_PingResult()
			: base(EVENT_ID)
		{
		}
	}
}
