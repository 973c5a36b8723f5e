/*
 * Event data with no payload, identified only by EEventID.eConnectToServer.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_ConnectToServer : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eConnectToServer;

		public Event_ConnectToServer()
			: base(EVENT_ID)
		{
		}
	}
}
