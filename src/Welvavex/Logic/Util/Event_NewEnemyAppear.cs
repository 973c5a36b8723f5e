/*
 * Event data that lists appearing units as EnemyAppearParam entries, together with an end callback
 * and an untyped data holder for the receiver. Each entry records a side, a target flag, a show
 * type and a role id, all fixed when the entry is constructed.
 */
using System.Collections.Generic;
using Welvavex.Base.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role;
using Welvavex.Base.Util;
using Welvavex.Logic.UData;
using UnityEngine;

namespace Welvavex.Logic.Util
{
	public class Event_NewEnemyAppear : EventDataBase
	{
		public Event_NewEnemyAppear() : base(EVENT_ID)
		{ }
		public const int EVENT_ID = (int)EEventID.eNewEnemyAppear;
		public Void_Object EndCb;
		public object dataHolder;
		/// <summary>
		/// The list is created per event, so senders add entries to it rather than assign one.
		/// </summary>
		public List<EnemyAppearParam> showTypeList = new List<EnemyAppearParam>();
	}

	/// <summary>
	/// A plain holder whose constructor sets all four fields at once.
	/// </summary>
	public class EnemyAppearParam
	{
		public EnemyAppearParam(EPlayerSide aSide, ITargetFlag aFlag, int aShowType, int aRoleId)
		{
			side = aSide;
			flag = aFlag;
			showType = aShowType;

			roleId = aRoleId;
		}
		public EPlayerSide side;
		public ITargetFlag flag;
		public int showType;
		public int roleId;
	}
}
