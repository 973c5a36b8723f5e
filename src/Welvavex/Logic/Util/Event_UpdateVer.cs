/*
 * Event data with an integer type, plus a static bitmask test that decides whether an update is
 * needed.
 */
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	public class Event_UpdateVer : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eUpdataVer;
		public int evType;

		public Event_UpdateVer()
			: base(EVENT_ID)
		{
		}

		/// <summary>
		/// Returns false only when every bit of aEvType is already set in eT. For example, aEvType
		/// 4 with eT 6 gives 6&amp;4=4, so false; with eT 3 it gives 0, so true. If aEvType is 0,
		/// the result is always false.
		/// </summary>
		public static bool IsNeedUpdate(GameLib.EVerType aEvType, int eT)
		{
			int tI = (int)aEvType;
			if ((eT & tI) == tI)
				return false;
			return true;
		}
	}
}
