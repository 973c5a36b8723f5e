/*
    升星、升级时候，事件触发
*/

using UnityEngine;
using Welvavex.Base.Event;

namespace Welvavex.Logic.Util
{
	/// <summary>
	/// Event data for a level-up or evolve effect: the parent transform, the effect name, a
	/// position and a scale.
	/// </summary>
	public class Event_TowerOrRoleLevelupOrEvolve : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eLevelupNEvolve;
		public UnityEngine.Transform root_transform; //放在哪个节点下
		public string effect_name = string.Empty; //特效名字
		public Vector3 pos = Vector3.zero;
		/// <summary>
		/// Both vectors default to Vector3.zero, so a sender has to set scale explicitly to get a
		/// non-zero size.
		/// </summary>
		public Vector3 scale = Vector3.zero;

		public Event_TowerOrRoleLevelupOrEvolve()
			: base(EVENT_ID)
		{
		}
	}
}
