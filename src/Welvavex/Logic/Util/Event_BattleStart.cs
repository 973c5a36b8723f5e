/*
 * Event data that bundles the objects for a battle-start effect: the camera root, the target
 * legion, its role data and a callback, plus the prefab path that is loaded.
 */
using Welvavex.Base.Event;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.Util
{
	public class Event_BattleStart : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eBattleStart;

		public delegate void OnBacktToNormalEndCb();				//回到正常比例端时候的回调
		/// <summary>
		/// This stays null until a handler assigns it, so whoever invokes it has to check for null
		/// first.
		/// </summary>
		public OnBacktToNormalEndCb onBacktToNormalEndCb;
		public GameObject prefabGo = null;			//加载的游戏对象
		public GameObject cameraRoot = null;
		public GameObject targetLegionGo = null;
		public RoleData legionRoleData = null;
		public string prefabName = "UI/Effect/battleStart.prefab";

		public Event_BattleStart()
			: base(EVENT_ID)
		{
		}

		public void TeamPassBy()
		{
		}
	}
}
