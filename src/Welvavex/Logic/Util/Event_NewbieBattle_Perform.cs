/*
 * Event data with no payload, identified only by EEventID.eNewbieBattle_Perform.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_NewbieBattle_Perform : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eNewbieBattle_Perform;

		public Event_NewbieBattle_Perform()
			: base(EVENT_ID)
		{
		}
	}
}
