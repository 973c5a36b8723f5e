/*
 * Event data with no payload, identified only by EEventID.eHeartBeatTimeOut.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_HeartBeatTimeOut : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eHeartBeatTimeOut;

		public Event_HeartBeatTimeOut()
			: base(EVENT_ID)
		{
		}
	}
}
