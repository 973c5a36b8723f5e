/*
 * Event data with no payload, identified only by EEventID.eSocketWriteWrong.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_SocketWriteWrong : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eSocketWriteWrong;

		public Event_SocketWriteWrong()
			: base(EVENT_ID)
		{
		}
	}
}
