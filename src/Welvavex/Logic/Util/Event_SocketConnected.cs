/*
 * Event data with no payload, identified only by EEventID.eSocketConnected.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_SocketConnected : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eSocketConnected;

		public Event_SocketConnected()
			: base(EVENT_ID)
		{
		}
	}
}
