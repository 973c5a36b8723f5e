/*
 * Identifier-only event data; the parameterless constructor forwards EEventID.eSetPlayerReLogin.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class SetPlayerReLogin : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eSetPlayerReLogin;

		public SetPlayerReLogin()
			: base(EVENT_ID)
		{
		}
	}
}
