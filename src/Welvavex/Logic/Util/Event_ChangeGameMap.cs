/*
 * Event data describing a map switch: the new map's type and id. The constructor sets neither, so
 * the sender fills both in after construction.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.Scene;

namespace Welvavex.Logic.Util
{
	public class Event_ChangeGameMap : EventDataBase
	{
		#region Constants

		public const int EVENT_ID = (int)EEventID.eChangeGameMap;

		#endregion

		#region Constructors

		public Event_ChangeGameMap()
			: base(EVENT_ID)
		{
		}

		#endregion

		public EMapType newMapType;
		public int newMapId;
	}
}
