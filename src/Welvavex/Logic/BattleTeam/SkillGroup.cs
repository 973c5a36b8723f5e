/*
 * Holds a queue of skill entries for one player side and fires at most one of them per UseSkill
 * call. Entries are re-sorted with SkillInfo.SortSkillorder after each add and addressed through a
 * 1-based SkillIndex whose length follows the queue. energyNeeded is the running sum of the
 * entries' skill points. UseSkill walks forward from the current index to the first usable entry,
 * purges unusable entries, sends a hero skill event and advances. onGroupEnd runs when the last
 * position fires or when nothing is usable. Skill state changes from the sent event are forwarded
 * to the current stage battle.
 */
#region

using System.Collections.Generic;

using UnityEngine;

using Welvavex.Base.Util;

using Welvavex.Logic.CoDef;


using Welvavex.Logic.Role;

using Welvavex.Logic.Skill;

using Welvavex.Logic.UData;

using Welvavex.Logic.Util;

using Welvavex.Logic.Stage;
using Logger = Welvavex.Base.Util.Logger;

#endregion

namespace Welvavex.Logic.BattleTeam
{
    /// <summary>
    ///  技能组对象 用于构建技能满足条件时 依次取出技能(默认从大到小顺序排序)
    /// </summary>
    public class SkillGroup
    {
        /// <summary>
        /// 技能组  如果没有存储，那么意味着技能组是一种默认状态
        /// </summary>
        List<SkillInfo> skillQueue;

        /// <summary>
        /// Side whose energy is checked before firing and which is stamped on the sent skill event.
        /// </summary>
        EPlayerSide playerSide;

        /// <summary>
        /// 记录技能组中总共需要的怒气值
        /// </summary>
        float mEnergyNeeded;

        /// <summary>
        /// Called by OnGroupEnd, which discards its bool result.
        /// </summary>
        public Bool_Void onGroupEnd;

        /// <summary>
        /// 1-based: CurIndex 1 is skillQueue[0]. Its length follows the queue, but its current
        /// value is never clamped.
        /// </summary>
        SkillIndex infoIndex;

        public SkillGroup(EPlayerSide aPlaySide, Bool_Void aOnGroupEnd)
        {
            skillQueue = new List<SkillInfo>();

            onGroupEnd = aOnGroupEnd;

            playerSide = aPlaySide;

            infoIndex = new SkillIndex();
        }

        public float energyNeeded
        {
            get { return mEnergyNeeded; }
        }

        /// <summary>
        /// 添加一个技能信息
        /// </summary>
        public bool AddInfo(SkillInfo skillInfo)
        {
            if (null == skillInfo)
            {
                return false;
            }

            skillQueue.Add(skillInfo);
            // List.Sort is not stable, so entries equal on both priority and points can change
            // places on each add.
            skillQueue.Sort(SkillInfo.SortSkillorder);
            mEnergyNeeded += skillInfo.skill_point;

            // The index length follows the queue length after each add and each Remove.
            infoIndex.SetIndexLen(skillQueue.Count);

            return true;
        }

        public void Remove(SkillInfo aSi)
        {
            // Entries not in the queue are ignored, so energyNeeded is only reduced once for each
            // entry present.
            if (!skillQueue.Contains(aSi))
            {
                return;
            }
            // A skill removed before the current one moves the index back with the list.
            if (skillQueue.IndexOf(aSi) < infoIndex.CurIndex - 1)
            {
                // For example, with queue [A, B, C] and CurIndex 3 on C, removing A (position 0 <
                // 2) drops CurIndex to 2, which is still C in [B, C].
                infoIndex.CurIndex--;
            }
            skillQueue.Remove(aSi);
            mEnergyNeeded -= aSi.skill_point;
            infoIndex.SetIndexLen(skillQueue.Count);
        }

        /// <summary>
        /// 按照技能优先级设计使用技能
        /// </summary>
        public bool UseSkill()
        {
            SkillInfo curInfo = null;

            // Also catches an index left past the end by removals: with CurIndex 3 and the third
            // entry removed, Count becomes 2 and the group ends.
            if (0 >= skillQueue.Count || infoIndex.CurIndex > skillQueue.Count || 0 > infoIndex.CurIndex)
            {
                OnGroupEnd();
                return false;
            }

            // The starting index lets the search stop after one full wrap when no entry is usable.
            int assertIdex = infoIndex.CurIndex;

            curInfo = skillQueue[infoIndex.CurIndex - 1];
            while (!IsEnabelInfo(curInfo))
            {
                infoIndex.Update();

                // SkillIndex wraps from its length back to 1, so with no usable entry the index
                // returns to assertIdex and the group ends without firing.
                if (assertIdex == infoIndex.CurIndex || infoIndex.CurIndex > skillQueue.Count)
                {
                    OnGroupEnd();
                    return false;
                }

                curInfo = skillQueue[infoIndex.CurIndex - 1];
            }

            // Removes unusable skills before firing; Remove keeps the index on the chosen skill.
            ClearEnableSkillInfo();

            // The result of sending is not checked, so the index advances even when no event was
            // sent.
            UseSkill(curInfo);
            bool lastFired = infoIndex.CurIndex >= skillQueue.Count;
            infoIndex.Update();
            // Firing the skill at Count ends the group, e.g. with 3 skills the group ends once
            // the third skill fires.
            if (lastFired)
            {
                OnGroupEnd();
            }
            return true;
        }

        public bool OnGroupEnd()
        {
            if (null != onGroupEnd)
            {
                onGroupEnd();
            }
            return true;
        }

        /// <summary>
        /// info 是否可用
        /// </summary>
        public bool IsEnabelInfo(SkillInfo aSkillInfo)
        {
            // An entry is usable when it has role data and a live legion, and both the legion's
            // own skill switch and its group's switch allow skills.
            if (null == aSkillInfo
				|| null == aSkillInfo.GetRoleData()
				|| null == aSkillInfo.GetLegion()
				|| false == aSkillInfo.GetLegion().IsAlive()
                || false == aSkillInfo.GetLegion().EnableUseSkill()
                || false == aSkillInfo.GetLegion().OurGroup.EnableUseSkill()) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// info 是否无用
        /// </summary>
        public bool IsDeadInfo(SkillInfo aSkillInfo)
        {
            // An entry whose legion is missing (legionId of 0 or less) is not dead.
            // ClearDeadSkillInfo keeps such an entry, while ClearEnableSkillInfo removes it.
            if (null == aSkillInfo || (null != aSkillInfo.GetLegion() && !aSkillInfo.GetLegion().IsAlive()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        ///  清洗队列 removed 无用的 skillInfo
        /// </summary>
        public void ClearDeadSkillInfo()
        {
            if (null == skillQueue)
            {
                return;
            }

            // Entries are collected first because removing from skillQueue inside its own foreach
            // would throw InvalidOperationException.
            List<SkillInfo> list = new List<SkillInfo>();
            foreach (SkillInfo info in skillQueue)
            {
                if (this.IsDeadInfo(info))
                {
                    list.Add(info);
                }
            }

            if (0 >= list.Count)
            {
                return;
            }

            foreach (SkillInfo info in list)
            {
                this.Remove(info);
            }
        }

        /// <summary>
        ///  清洗队列 removed 无用的 skillInfo
        /// </summary>
        public void ClearEnableSkillInfo()
        {
            if (null == skillQueue)
            {
                return;
            }

            // Uses the same two-pass removal; going through Remove keeps CurIndex and energyNeeded
            // consistent.
            List<SkillInfo> list = new List<SkillInfo>();
            foreach (SkillInfo info in skillQueue)
            {
                if (!this.IsEnabelInfo(info))
                {
                    list.Add(info);
                }
            }

            if (0 >= list.Count)
            {
                return;
            }

            foreach (SkillInfo info in list)
            {
                this.Remove(info);
            }
        }

        /// <summary>
        /// Sends a hero skill event only when the entry has role data, the legion and its hero team
        /// are alive, the side has energy for this one skill's points, and the hero has a
        /// GameObject. Each failed check returns false.
        /// </summary>
        bool UseSkill(SkillInfo aSkillInfo)
        {
            RoleData data = aSkillInfo.GetRoleData();
            if (null != data)
            {
                Legion team = null;
                team = aSkillInfo.GetLegion();

                if (null == team || !team.IsAlive() || null == team.HeroTeam || !team.HeroTeam.IsAlive())
                {
                    Logger.LogWarning(" HeroTeam wrong skill info! " + infoIndex.CurIndex.ToString());
                    return false;
                }

                float energyCost = aSkillInfo.skill_point;
                // Checks only this entry's cost; SkillMachine already compared the whole group's
                // total before calling UseSkill.
                bool enough = BattleData.GetInstance().EnergyDotEnough(playerSide, energyCost);
                if (!enough)
                {
                    Logger.LogWarning(" Wrong!!!! SkillMachine Energy Not Enough!");
                    return false;
                }

                Vector3 pos = Vector3.zero;

                GameObject heroGameObject = team.GetHeroGameObject().GetGameObject();
                if (null != heroGameObject)
                {
                    int useSkillId = data.roleHeroInfo.skill_id;
                    Logger.LogMsg("----------" + aSkillInfo.playerSide.ToString() + "------hero skill_id ::))" +
                                  useSkillId.ToString());
                    EffectParas para = new EffectParas(pos,
																		heroGameObject,
                                                                        Vector2.zero,
                                                                        2f,
                                                                        2f);

                    Event_HeroSkill skillEvent = new Event_HeroSkill();
                    skillEvent.ep = para;
                    skillEvent.skill_id = useSkillId;
                    skillEvent.Legion = team;
                    skillEvent.roleData = data;
                    // Routes the skill's running and finished states back to OnSkillStateChange.
                    skillEvent.onChangeSkillState = OnSkillStateChange;
                    skillEvent.actor = team.GetHeroGameObject();
					skillEvent.hero_side = playerSide;
                    // true means the event was sent, not that the skill ran.
                    Base.Event.IEventFactory.GetInstance().SendEvent(skillEvent);

                    return true;
                }
            }
            return false;
        }

        void OnSkillStateChange(SkillBase skill, ESkillState skillState)
        {
            // Finished and running states are forwarded to the current stage battle; other states
            // are ignored.
            if (ESkillState.eFinished == skillState)
            {
				StageBattleFactory.GetCurStageBattle().OnSkillEndCb();
            }
            else if (ESkillState.eRunning == skillState)
            {
                StageBattleFactory.GetCurStageBattle().OnPlaySkill();
            }
        }
    }
}
