/*
 * Event data with no payload, identified only by EEventID.eSocketDisConnect.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_SocketDisConnect : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eSocketDisConnect;

		public Event_SocketDisConnect()
			: base(EVENT_ID)
		{
		}
	}
}
