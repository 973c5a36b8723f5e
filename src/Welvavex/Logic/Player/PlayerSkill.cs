/*
 * Base class for player skills. Init loads a row from the active skill table by ID. UseSkill
 * stores the user and targets, runs the user-side hook and then the receiver-side hook, and ends
 * the skill. Subclasses override the hooks; the range checks here admit every group and actor and
 * filter teams by suit.
 */
using System.Collections.Generic;
using Welvavex.Logic.Role;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Base.Util;
using Welvavex.Logic.Util;
using Welvavex.Base.Db;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;


namespace Welvavex.Logic.Player
{
    public class PlayerSkill
    {
        /// <summary>
        /// Null until Init finds the ID; CanUseSkill and IsEqual return false while it is null.
        /// </summary>
        protected skill_active_info.skill_active_info_data skillData;
        protected List<ITargetActor> targetActorList;
        protected List<TeamBase> targetTeamList; 
        protected ITargetActor skillUser;

        public PlayerSkill()
        {
        }

        public static skill_active_info.skill_active_info_data GetSkillData(int skillId)
        {
            return skill_active_info.GetDataById(skillId);

        }

        public void Init(int skillId)
        {
            skillData = skill_active_info.GetDataById(skillId);
            Logger.Assert(null != skillData, "error! not found [" + skillId + "] in Table [Skill]");
        }

        public virtual bool IsEqual(int skillId)
        {
            if (null == skillData)
            {
                return false;
            }

            if (skillData.id == skillId)
            {
                return true;
            }
            return false;
        }

        public virtual bool IsInAffectRangeForSkillReceiver(Group receiver)
        {
            return true;
        }

        public virtual bool IsInAffectRangeForSkillReceiver(Team receiver)
        {
            // aim_suit 0 matches every team. Otherwise the team colour cast to int must equal it,
            // so aim_suit 2 admits only teams whose colour value is 2.
            if (skillData.aim_suit == 0)    // 所有人
            {
                return true;
            }
            return (int)receiver.GetTeamRoleColor() == skillData.aim_suit;
        }

        public virtual bool IsInAffectRangeForSkillReceiver(ITargetActor receiver)
        {
            return true;
        }

        public virtual bool CanUseSkill(ITargetActor skillUser)
        {
            if (null == skillData)
            {
                return false;
            }
            return true;
        }

        public virtual void EndUseSkill()
        {
        }

        /// <summary>
        /// The targets are stored before the hooks run so both hooks can read them, and EndUseSkill
        /// runs last, after both.
        /// </summary>
        public virtual void UseSkill(ITargetActor aSkillUser, List<ITargetActor> aTargetActorList)
        {
            targetActorList = aTargetActorList;
            skillUser = aSkillUser;

            ProcessSkillForSkillUser();
            ProcessSkillForSkillReceiver();

            EndUseSkill();
        }

        /// <summary>
        /// Empty hooks that subclasses override.
        /// </summary>
        public virtual void ProcessSkillForSkillUser()
        {
        }

        public virtual void ProcessSkillForSkillReceiver()
        {

        }

    }

}
