/*
 * Identifier-only event data; its end state is a static field that every instance and every caller
 * shares.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_BattleEndClear : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eBattleEndClear;
		public static EEvent_BattleEndState endState;

		public Event_BattleEndClear()
			: base(EVENT_ID)
		{

		}
	}
}
