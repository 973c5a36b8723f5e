/*
 * Event data carrying a building name, which stays an empty string until the sender assigns it.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_Click3DBuilding : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eClick3DBuilding;
		public string build_name = string.Empty;

		public Event_Click3DBuilding()
			: base(EVENT_ID)
		{
		}
	}
}
