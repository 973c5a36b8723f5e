/*
 * A data record for one hero skill entry: its order, priority, energy point cost, owning legion id
 * and side. It can look up its role data and legion and offers two comparers. SortByOrder lets
 * SkillMachine group entries by order, and SortSkillorder ranks entries within a group.
 */
#region

using Welvavex.Logic.CoDef;

using Welvavex.Logic.UData;

#endregion

namespace Welvavex.Logic.BattleTeam
{
    /// <summary>
    /// 技能Info 
    /// 
    /// 关联：
    /// Legion.Legion   是构建技能信息的初始数据模块
    /// BattleTeamMgr   实际进行 技能管理 处理
    /// </summary>
    public class SkillInfo
    {
        public int skill_order;

        public int skill_priority;

        public int skill_point;

        public int legionId = -1;

        /// <summary>
        /// With -1 here, IsDefaultOrder is true only for skill_order -1.
        /// </summary>
        int defaultSkillIndex = -1;

        /// <summary>
        /// 就技能本身而言，这里只是设一个暂时的变量进行判断，但是在技能中会有另一个索引来控制技能开放见
        /// </summary>
        int passSkillIndex;
        EPlayerSide mPlayerSide;

        public EPlayerSide playerSide
        {
            get { return mPlayerSide; }
        }

        public SkillInfo(int aSkill_order, int aSkill_priority, int aSkill_point, int aLegionId, EPlayerSide aPlayerSide)
        {
            skill_order = aSkill_order;
            skill_priority = aSkill_priority;
            skill_point = aSkill_point;
            legionId = aLegionId;
            mPlayerSide = aPlayerSide;
        }

        /// <summary>
        /// passSkillIndex is never assigned in this class, so it stays 0. An entry is usable when
        /// skill_order is not 0 and legionId is positive, so order -1 with legion 5 passes while
        /// order 0 fails.
        /// </summary>
        public bool EnableUseSkill()
        {
            return passSkillIndex != skill_order && 0 < legionId;
        }

        public bool IsDefaultOrder()
        {
            return defaultSkillIndex == skill_order;
        }

        public RoleData GetRoleData()
        {
            // Ids of 0 or less make both lookups return null without consulting any store.
            if (0 >= legionId)
            {
                return null;
            }
            return BattleData.GetInstance().GetBattleRoleDic(playerSide)[legionId];
        }

        public Legion GetLegion()
        {
            if (0 >= legionId)
            {
                return null;
            }
            return IBattleTeamFactory.GetInstance().GetLegionById(playerSide, legionId);
        }

        /// <summary>
        /// Sorts by ascending skill_order; equal orders return 0.
        /// </summary>
        public static int SortByOrder(SkillInfo so1, SkillInfo so2)
        {
            if (so1.skill_order > so2.skill_order)
            {
                return 1;
            }
            if (so1.skill_order < so2.skill_order)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Lower skill_priority comes first, then higher skill_point, so (priority 1, 10 points)
        /// sorts before (2, 50), and (2, 50) before (2, 10).
        /// </summary>
        public static int SortSkillorder(SkillInfo so1, SkillInfo so2)
        {
            int ret = 0;

            if (so1.skill_priority < so2.skill_priority)
            {
                ret = -1;
            }
            else if (so1.skill_priority > so2.skill_priority)
            {
                ret = 1;
            }
            else
            {
                if (so1.skill_point > so2.skill_point)
                {
                    ret = -1;
                }
                else if (so1.skill_point < so2.skill_point)
                {
                    ret = 1;
                }
                else
                {
                    ret = 0;
                }
            }

            return ret;
        }
    }
}
