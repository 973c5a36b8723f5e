/*
 * Shows a temporary label effect over a legion and removes it later, keeping at most one cached
 * instance per target flag in a static dictionary. With isShow true, ShowLabel registers the
 * instance and starts an asynchronous prefab load, and the OnLoadFinish callback then places the
 * label under an anchor object. With isShow false, ShowLabel starts a timer, and the timer's
 * callback destroys the label through ClearLabel. The caller has to set legionFlag and legion
 * before ShowLabel, because the load callback reads legion without a null check.
 */
using Welvavex.Base.Event;
using UnityEngine;
using Welvavex.Base.Res;
using System.Collections.Generic;
using Welvavex.Logic.Role;
using Welvavex.Logic.BattleTeam;
using Welvavex.Base.Time;

namespace Welvavex.Logic.Util
{
	public class Event_CounterAttack : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eEventShowCounter;
		public ITargetFlag legionFlag;
		public ILegion legion;

		private Event_CounterAttack()
			: base(EVENT_ID)
		{
		}
		#region 方法
		/// <summary>
		/// Nothing in this class removes entries, so an instance stays cached after its label is
		/// cleared and is handed back by later GetInstance calls for the same flag.
		/// </summary>
		static Dictionary<ITargetFlag, Event_CounterAttack> legionGoDic = new Dictionary<ITargetFlag, Event_CounterAttack>();
		/// <summary>
		/// Returns the instance cached for this flag, or else a new instance that is not cached
		/// until ShowLabel runs with isShow true and legionFlag set. A null flag makes ContainsKey
		/// throw.
		/// </summary>
		public static Event_CounterAttack GetInstance(ITargetFlag aLegionFlag)
		{
			if (legionGoDic.ContainsKey(aLegionFlag))
				return legionGoDic[aLegionFlag];

			return new Event_CounterAttack();
		}

		/// <summary>
		/// In the show path, a null legionFlag returns before any load, and a flag that is already
		/// registered is not added twice. In the hide path, the timer starts only when a label
		/// exists, so a hide call made before the load finishes does nothing.
		/// </summary>
		public void ShowLabel()
		{
			if (isShow)
			{
				if (legionFlag == null) return;

				if (!legionGoDic.ContainsKey(legionFlag))
					legionGoDic.Add(legionFlag, this);

				IResFact.Inst().LoadAssetAsync(labelPrefabPath, this, "OnLoadFinish", true);
			}
			else
			{
				if (null != labelGo)
					StartTime();
			}
		}

		/// <summary>
		/// Sends every cached instance down the hide path, so each one that has a label starts its
		/// timer instead of being destroyed at once; instances without a label are untouched.
		/// </summary>
		public void ClearAllLabel()
		{
			foreach (var ev in legionGoDic.Values)
			{
				ev.isShow = false;
				ev.ShowLabel();
			}
		}
		#endregion
		public bool isShow = false;
		private GameObject labelGo = null;
		private string labelPrefabPath = "Effect/fx_kezhi_battlemain.prefab";
		private int timeId = -1;

		/// <summary>
		/// Picks the anchor in priority order: the hero team's live centre flag with yLoc 0, then
		/// the member team's live centre flag with yLoc -5, then legionFlag's own object with yLoc
		/// 0. If none is found, no label is created.
		/// </summary>
		private void OnLoadFinish(string name, AssetRef asset)
		{
			GameObject refGo = null;
			int yLoc = 0;
			if (legion.GetHeroTeam() != null && legion.GetHeroTeam().IsAlive() && legion.GetHeroTeam().GetCenterFlag() != null && legion.GetHeroTeam().GetCenterFlag().IsAlive())
			{
				refGo = legion.GetHeroTeam().GetCenterFlag().GetGameObject();
				yLoc = 0;
			}
			if (refGo == null)
			{
				if (legion.GetMemberTeam() != null && legion.GetMemberTeam().IsAlive() && legion.GetMemberTeam().GetCenterFlag() != null && legion.GetMemberTeam().GetCenterFlag().IsAlive())
				{
					refGo = legion.GetMemberTeam().GetCenterFlag().GetGameObject();
					yLoc = -5;
				}
				if (refGo == null && legionFlag != null && null != legionFlag.GetGameObject())
				{
					refGo = legionFlag.GetGameObject();
					yLoc = 0;
				}
			}
			if (null != refGo)
			{
				labelGo = Object.Instantiate(asset.Asset, refGo.transform.position, Quaternion.identity) as GameObject;
				// The deeper path Cube/FlyNumLoc is tried first, and a direct FlyNumLoc child is
				// the fallback.
				Transform targetTransform = refGo.transform.FindChild("Cube/FlyNumLoc");
				if (null == targetTransform)
					targetTransform = refGo.transform.FindChild("FlyNumLoc");
				// If neither path exists, the method returns with the label created at the
				// anchor's world position but not parented to it.
				if (targetTransform == null)
					return;
				labelGo.transform.parent = targetTransform;
				// Scale and position are set after parenting, so they are local to FlyNumLoc; for
				// example, a member-team anchor puts the label 5 units below that point.
				labelGo.transform.localScale = new Vector3(3f, 3f, 1f);
				labelGo.transform.localPosition = new Vector3(0f, yLoc, 0f);
			}
		}
		/// <summary>
		/// The out parameter stores the new timer id in timeId, so ClearLabel can later stop and
		/// remove this same timer.
		/// </summary>
		private void StartTime()
		{
			var timer = TimerFactory.GetInstance();
			timer.Create
			(
					1000,
					OnTimeCb,
					out timeId,
					true,
					false,
					false
			);
			timer.Start(timeId);
		}

		private void OnTimeCb()
		{
			ClearLabel();
		}

		/// <summary>
		/// Resets isShow, destroys the label and drops the reference, then stops and removes the
		/// timer named by timeId; the instance itself stays in the dictionary.
		/// </summary>
		private void ClearLabel()
		{
			isShow = false;
			Object.Destroy(labelGo);
			labelGo = null;
			TimerFactory.GetInstance().Stop(timeId);
			TimerFactory.GetInstance().Remove(timeId);
		}
	}
}
