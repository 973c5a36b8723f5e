/*
 * Event data for a reinforcement: the new legion's UI object, scene object and role data, plus a
 * callback for when it is over, all null until set.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.UData;
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Logic.Util
{
	public class Event_ReinForce : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eReinForce;
		public Void_Void OnReinforceOverCb;
		public GameObject newLegionUIGo = null;
		public GameObject newLegionGo = null;
		public RoleData newLegionRd = null;

		public Event_ReinForce()
			: base(EVENT_ID)
		{
		}
	}
}
