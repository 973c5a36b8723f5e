/*
 * Event data describing a hero skill use: the skill id, legion, effect parameters, radius, role
 * data, acting target, the user's side and the effect objects created for it. A second constructor
 * takes another event id, so subclasses can reuse these fields under their own identifier.
 */
using System.Collections.Generic;
using Welvavex.Base.Event;
using Welvavex.Logic.Role;
using Welvavex.Logic.Skill;
using Welvavex.Logic.UData;
using Welvavex.Logic.Scene;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.BattleTeam;
using UnityEngine;

namespace Welvavex.Logic.Util
{
	public class Event_HeroSkill : EventDataBase
	{
		public const int EVENT_ID = (int)EEventID.eHeroSkill;
		public int skill_id;
		public ILegion Legion;
		public EffectParas ep;
		public int radius;
		public RoleData roleData;
		public ITargetActor actor;
		/// <summary>
		/// The list is created per instance, so each event starts with its own empty list.
		/// </summary>
		public List<GameObject> go_effect_list = new List<GameObject>();
		//表示使用者阵营
		public EPlayerSide hero_side;
		public SkillBase.OnChangeSkillState onChangeSkillState;
		public Event_HeroSkill()
			: base(EVENT_ID)
		{
			// Only this constructor sets SkillEnable; the overload that takes an id leaves it at
			// the bool default, which is also false.
			SkillEnable = false;
		}

		public Event_HeroSkill(int eventId)
			: base(eventId)
		{
		}

		/// <summary>
		/// Does nothing when actor is null.
		/// </summary>
		public void ShowSKillAction()
		{
			if (actor != null)
			{
				actor.StartSkillAction();
			}
		}

		public bool SkillEnable;
	}
}
