/*
 * Event data for a floating number: the value, the object to place it at, the hero's player side
 * and the fly type, all set by the sender after construction.
 */
using Welvavex.Base.Event;
using UnityEngine;
using Welvavex.Logic.Role;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.BattleTeam;
namespace Welvavex.Logic.Util
{
	public class Event_FlyNum : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eSkillDamageFlyNum;
		public int num;
		public GameObject locGo = null;
		public EPlayerSide heroPlayerSide;
		public EFlyType flyType;

		public Event_FlyNum()
			: base(EVENT_ID)
		{
		}
	}
}
