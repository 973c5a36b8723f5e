/*
 * Base skill for an actor: it tracks an owner and a lifecycle state and defines the hooks that a
 * skill use runs through. Init puts the skill into eStart, EndUseSkill moves it to eEnd, and
 * availability is read from that state. UseSkill checks CanUseSkill and then runs the user hook
 * before the receiver hook; in this class the hooks do nothing and every range check accepts its
 * receiver.
 */
using Welvavex.Logic.Role.Imple;
using System.Collections.Generic;
using Welvavex.Logic.Role.Brain.State.Action;

namespace Welvavex.Logic.Role.Brain.RoleSkill
{
    public class ActorSkill
    {
        private ITargetActor owner = null;

        private EActorSkillState skillState = EActorSkillState.eNone;

        public ActorSkill()
        {

        }

        public virtual void Init(int aSkillId, ITargetActor aOwner)
        {
            owner = aOwner;
            skillState = EActorSkillState.eStart;
        }

        public virtual void EndUseSkill()
        {
            skillState = EActorSkillState.eEnd;
        }

        /// <summary>
        /// Relies on enum order: any state declared before eEnd counts as available, so a skill
        /// stays usable from Init until EndUseSkill, and a later Init makes it usable again.
        /// </summary>
        public virtual bool IsSkillAvailable()
        {
            return skillState < EActorSkillState.eEnd;
        }

        public virtual bool IsInAffectRange(ITargetActor receiver)
        {
            return true;
        }

        public virtual bool IsInAffectRange(BattleTeam.Imple.Team receiver)
        {
            return true;
        }

        public virtual bool IsInAffectRange(List<BattleTeam.Imple.Team> receiver)
        {
            return true;
        }

        public virtual void RequireActionChain(out List<ActionBase> aActions)
        {
            aActions = new List<ActionBase>();
        }

        // 技能使用主调函数
        public virtual void UseSkill(List<ITargetActor> aTargetActors)
        {
            if (CanUseSkill() == false)
            {
                return;
            }

            // 处理技能使用者的技能使用
            ProcessSkillForSkillUser();

            // 处理技能接受者的技能反映
            ProcessSkillForSkillReceiver(aTargetActors);
        }
        public virtual bool CanUseSkill()
        {
            return true;
        }

        protected virtual void ProcessSkillForSkillUser()
        {
        }

        protected virtual void ProcessSkillForSkillReceiver(List<ITargetActor> aTargetActors)
        {
        }
    }
}
