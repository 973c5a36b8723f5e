/*
 * Event data with no payload, identified only by EEventID.eManualReConnect.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_ManualReConnect : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eManualReConnect;

		public Event_ManualReConnect()
			: base(EVENT_ID)
		{
		}
	}
}
