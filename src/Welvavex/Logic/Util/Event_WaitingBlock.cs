/*
 * Event data carrying an enable flag, which the only constructor requires.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_WaitingBlock : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eWaitingBlock;
		public bool enable;

		public Event_WaitingBlock(bool aEnable)
			: base(EVENT_ID)
		{
			enable = aEnable;
		}
	}
}
