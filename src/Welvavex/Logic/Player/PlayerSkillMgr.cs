/*
 * Singleton that runs player skills for the local player and remembers the one used last. Using a
 * skill by ID builds it through PlayerSkillFactory. Either overload then checks CanUseSkill, ends
 * the current skill, makes the new one current, and starts it with LocalPlayer as the user. The
 * range queries are forwarded to the current skill.
 */
using System.Collections.Generic;
using Welvavex.Logic.Role;
using Welvavex.Logic.Skill.Impl;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Base.Util;


namespace Welvavex.Logic.Player
{
    public class PlayerSkillMgr
    {
        /// <summary>
        /// Null until the first usable skill is run; it stays set after that skill ends.
        /// </summary>
        PlayerSkill currentUseSkill = null;

        public PlayerSkillMgr()
        {
        }

        private static PlayerSkillMgr instance = null;
        public static PlayerSkillMgr GetInstance()
        {
            if (null == instance)
            {
                instance = new PlayerSkillMgr();
            }
            return instance;
        }

        public void UseSkill(int skillId, List<ITargetActor> aTargetActorList)
        {
            PlayerSkill playerSkill = PlayerSkillFactory.GetInstance().CreatePlayerSkill(skillId);
            Logger.Assert(!(null == playerSkill), "error! invalid skillId[" + skillId + "]");
            UseSkill(playerSkill, aTargetActorList);
        }



        public void UseSkill(PlayerSkill prepareSkill, List<ITargetActor> aTargetActorList)
        {
            // A skill that cannot be used returns here, leaving the current skill running and
            // current.
            if (!prepareSkill.CanUseSkill(LocalPlayer.GetInstance()))
            {
                return;
            }
            // The previous skill is ended before the switch, so a GuideSkill still waiting for a
            // click drops its handler.
            if (currentUseSkill != null)
            {
                currentUseSkill.EndUseSkill();
            }
            currentUseSkill = prepareSkill;
            currentUseSkill.UseSkill(LocalPlayer.GetInstance(), aTargetActorList);
        }

        /// <summary>
        /// A skill must have been used first; before that currentUseSkill is null.
        /// </summary>
        public bool IsInAffectRangeForSkillReceiver(Group receiver)
        {
            return currentUseSkill.IsInAffectRangeForSkillReceiver(receiver);
        }

        public bool IsInAffectRangeForSkillReceiver(Team receiver)
        {
            return currentUseSkill.IsInAffectRangeForSkillReceiver(receiver);
        }

        public bool IsInAffectRangeForSkillReceiver(ITargetActor receiver)
        {
            return currentUseSkill.IsInAffectRangeForSkillReceiver(receiver);
        }
    }

}
