/*
 * Event data carrying a send route string, which stays empty until the sender fills it in.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_SocketResponseMsg : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eSocketResponseMsg;
		public string sendRoute = string.Empty;

		public Event_SocketResponseMsg()
			: base(EVENT_ID)
		{
		}
	}
}
