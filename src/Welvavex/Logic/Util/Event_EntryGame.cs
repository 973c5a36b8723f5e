/*
 * Event data whose one flag, serverFirstLogin, starts false and is read and written through a
 * plain property over a private field.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_EntryGame : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eEntryGame;

		bool _serverFirstLogin = false;
		public bool serverFirstLogin
		{
			get { return _serverFirstLogin; }
			set { _serverFirstLogin = value; }
		}

		public Event_EntryGame()
			: base(EVENT_ID)
		{

		}
	}
}
