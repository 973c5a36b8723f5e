/*
 * Static helpers for battle team tracking. They sort an attack range into three tiers (at most 4,
 * at most 10, above 10) to pick a crowding radius offset or a crowd level. They also keep a
 * priority number for each fight state and turn an id into a fight state.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Welvavex.Logic.BattleTeam
{
    /// <summary>
    /// 战斗部队跟踪模块辅助类
    /// </summary>
    public class BattleTeamUtil
    {
        /// <summary>
        /// Tier boundaries for attackScope; elfStandard also serves as the amount added when few
        /// enemies remain.
        /// </summary>
        public const float warriorStandard = 4;
        public const float masterStandard = 10;
        public const float elfStandard = 999;

        public static float warriorCrowdRadiusOffset = 0;
        public static float masterCrowdRadiusOffset = 0.5f;
        public static float elfCrowdRadiusOffset = 1.2f;
        /// <summary>
        /// Set from masterStandard, so the nearest-range tier gets crowd level 10.
        /// </summary>
        public static float warriorCrowdLevel = masterStandard;
        public static float masterCrowdLevel = 7;
        public static float elfCrowdLevel = 3;

        /// <summary>
        /// Filled once by the static constructor; a second Add of an existing state would throw.
        /// </summary>
        public static Dictionary<EFightState, int> fightStateLevel = new Dictionary<EFightState, int>();

        public static Vector3 BattleCenter = Vector3.zero;

        static BattleTeamUtil()
        {
            fightStateLevel.Add(EFightState.eNone, 10);
            fightStateLevel.Add(EFightState.eDead, 1);
            fightStateLevel.Add(EFightState.eRaid, 2);
            fightStateLevel.Add(EFightState.eGoHome, 3);
            fightStateLevel.Add(EFightState.eOffense, 4);
            fightStateLevel.Add(EFightState.eDefense, 5);
        }

        /// <summary>
        /// 获取这种攻击类型，需要在聚集状态下增加的半径
        /// </summary>
        public static float GetCrowdRadiusOffset(float attackScope, int enemyCount)
        {
            // With three or fewer enemies, the added 999 lifts an ordinary scope into the top
            // tier. Scope 2 with 3 enemies becomes 1001 and returns 1.2, while scope 2 with 4
            // enemies returns 0.
            if (enemyCount <= 3)
                attackScope += BattleTeamUtil.elfStandard;

            if (attackScope <= BattleTeamUtil.warriorStandard)
            {
                return warriorCrowdRadiusOffset;
            }
            else if (attackScope <= BattleTeamUtil.masterStandard)
            {
                return masterCrowdRadiusOffset;
            }
            else
            {
                return elfCrowdRadiusOffset;
            }
        }

        /// <summary>
        /// 获取这种攻击类型，需要在聚集状态下增加的状态等级
        /// </summary>
        public static float GetCrowdLevel(float attackScope, int enemyCount)
        {
            // With three or fewer enemies the level is 0. Otherwise, scope 8 with 5 enemies falls
            // in the middle tier and returns 7.
            float ret = 0;
            if(enemyCount <= 3)
                return ret;

            if (attackScope <= BattleTeamUtil.warriorStandard)
            {
                ret = warriorCrowdLevel;
            }
            else if (attackScope <= BattleTeamUtil.masterStandard)
            {
                ret = masterCrowdLevel;
            }
            else
            {
                return elfCrowdLevel;
            }
            return ret;
        }

        public static EFightState GetFightStateById(int id)
        {
            // An id of 0 is treated as 1; other ids are cast without a range check.
            if (0 == id)
                id = 1;
            return (EFightState)id;
        }
    }
}
