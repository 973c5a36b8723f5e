/*
 * Identifier-only event data; the parameterless constructor forwards EEventID.eDetemineActive and
 * stores nothing else.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_DetemineActive : EventDataBase
	{
		#region Constants

		public const int EVENT_ID = (int)EEventID.eDetemineActive;

		#endregion

		#region Constructors

		public Event_DetemineActive()
			: base(EVENT_ID)
		{
		}

		#endregion
	}
}
