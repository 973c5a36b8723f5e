/*
 * Event data with no payload, identified only by EEventID.eRePrepareOk.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_RePrepareOk : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eRePrepareOk;

		public Event_RePrepareOk() : base(EVENT_ID)
		{
		}
	}
}
