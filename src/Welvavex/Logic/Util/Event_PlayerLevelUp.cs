/*
 * Event data carrying a player level, which the sender sets after construction.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_PlayerLevelUp : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.ePlayerLevelUp;

        public int level;

		public Event_PlayerLevelUp()
			: base(EVENT_ID)
		{
		}
	}
}
