/*
 * Event data that pairs a CTSObject to send with a callback taking a JsonObject; both stay null
 * until the sender assigns them.
 */
using Welvavex.Base.Event;
using Welvavex.Base.NetWork;
using SimpleJson;
using System;
namespace Welvavex.Logic.Util
{
	public class Event_SocketSendMsg : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eSocketSendMsg;
		public CTSObject cts;
		public Action<JsonObject> cb;

		public Event_SocketSendMsg()
			: base(EVENT_ID)
		{
		}
	}
}
