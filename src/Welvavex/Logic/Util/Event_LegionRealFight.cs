/*
 * Identifier-only event data with a static FightCount that starts at zero and is shared by all
 * instances.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_LegionRealFight : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eEvent_TeamRealFight;

		public static int FightCount = 0;

		public Event_LegionRealFight()
			: base(EVENT_ID)
		{
		}
	}
}
