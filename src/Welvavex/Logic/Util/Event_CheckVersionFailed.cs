/*
 * Event data with no payload, identified only by EEventID.eCheckVersionFailed.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_CheckVersionFailed : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eCheckVersionFailed;

		public Event_CheckVersionFailed()
			: base(EVENT_ID)
		{
		}
	}
}
