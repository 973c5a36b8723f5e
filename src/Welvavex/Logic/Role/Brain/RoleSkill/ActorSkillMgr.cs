/*
 * Holds the single current skill of one actor and forwards availability, use and range queries to
 * it. Init must run first because it sets the owner that every created skill receives, and it also
 * drops any current skill. ChangeSkill creates the skill object once and afterwards re-initialises
 * that same object, and each query answers false while no skill exists or the skill has ended.
 */
using Welvavex.Logic.Role.Imple;
using System.Collections.Generic;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.Role.Brain.RoleSkill
{
    public class ActorSkillMgr
    {
        //主角色自身的技能
        private ActorSkill currentSkill = null;

        private ITargetActor owner;

        public ActorSkillMgr()
        {

        }

        public ActorSkill CreateActorSkill(int aSkillId)
        {
            ActorSkill skill = new ActorSkill();
            skill.Init(aSkillId, owner);
            return skill;
        }

        // 初始化function
        public void Init(ITargetActor aOwner)
        {
            owner = aOwner;
            currentSkill = null;
        }

        public bool IsCurrentSkillAvailable()
        {
            if (currentSkill != null)
            {
                return currentSkill.IsSkillAvailable();
            }
            return false;
        }

        // 切换技能function
        public void ChangeSkill(int aSkillId)
        {
            if (currentSkill == null)
            {
                currentSkill = CreateActorSkill(aSkillId);
            }
            // Runs for both a new and an existing skill, so switching also returns an ended skill
            // to eStart; for example, after EndUseSkill, ChangeSkill(5) makes
            // IsCurrentSkillAvailable true again.
            currentSkill.Init(aSkillId, owner);
        }

        // 使用技能主调function
        public void UseSkill(List<ITargetActor> aTargetActors)
        {
            // Requires a prior ChangeSkill, since currentSkill is null after Init.
            currentSkill.UseSkill(aTargetActors);
        }

        // 需要可用技能（针对AI），方便AI做决则的时候可以挑选合适的技能
        public bool RequireAvailableSkill()
        {
            if (currentSkill == null)
            {
                return false;
            }

            if (currentSkill.IsSkillAvailable() == false)
            {
                return false;
            }
            return true;
        }

        // 判断技能的作用范围
        public virtual bool IsInAffectRange(ITargetActor receiver)
        {
            if (currentSkill != null && currentSkill.IsSkillAvailable())
            {
                return currentSkill.IsInAffectRange(receiver);
            }
            return false;
        }

        public virtual bool IsInAffectRange(BattleTeam.Imple.Team receiver)
        {
            if (currentSkill != null && currentSkill.IsSkillAvailable())
            {
                return currentSkill.IsInAffectRange(receiver);
            }
            return false;
        }

        public virtual bool IsInAffectRange(List<BattleTeam.Imple.Team> receiver, EPlayerSide side)
        {
            if (currentSkill != null && currentSkill.IsSkillAvailable())
            {
                return currentSkill.IsInAffectRange(receiver);
            }
            return false;
        }
    }
}
