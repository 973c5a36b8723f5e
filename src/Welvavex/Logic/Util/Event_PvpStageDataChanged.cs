/*
 * Identifier-only event data; the constructor forwards EEventID.ePvpStageDataChanged and stores
 * nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_PvpStageDataChanged : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.ePvpStageDataChanged;

		public Event_PvpStageDataChanged()
			: base(EVENT_ID)
		{

		}
	}
}
