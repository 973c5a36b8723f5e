/*
 * Identifier-only event data; the constructor forwards EEventID.eSocketConnectFailed and stores
 * nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_SocketConnectFailed : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eSocketConnectFailed;

		public Event_SocketConnectFailed()
			: base(EVENT_ID)
		{
		}
	}
}
