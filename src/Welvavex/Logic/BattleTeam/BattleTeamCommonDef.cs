/*
 * Holds shared battle constants, all read without creating an instance: a prefab path for range
 * circles, fixed heights for roles, flags and the selection ring, distance thresholds, wave
 * numbers, caps and the move layer name.
 */
using UnityEngine;

namespace Welvavex.Logic.BattleTeam
{
    public class BattleTeamCommonDef
    {
        public const string CommonRangCirclePrefabPath = "Buildings/Prefab/TowerEffectRang.prefab";

        /// <summary>
        /// The role, flag and navmesh heights share one value, so changing one height alone
        /// separates them.
        /// </summary>
        public const float CommonBattleSceneRoleY = 9.987639f;
        public const float CommonBattleSceneFlagY = 9.987639f;
        public const float CommonBattleNavMesnFlagY = 9.987639f;
        public const float CommonBattleSceneSelectedRing = -6f;
        public const float MinLegionRadius = 7;

        public const int BasePropertyCount = 5;

        //出生偷袭系数
        public const float surpriseAttackPro = 2;

        public const int BuildingLegionId = 0;

        public const float hiddenHolderRadius = 40;

        public const float NearOrHateValve = 8;
        public const float DisOverSuit = 15;
        /// <summary>
        /// Derived as NearOrHateValve minus 2, so it is 6 while NearOrHateValve is 8 and follows
        /// any change to it.
        /// </summary>
        public const float DisOverHate = NearOrHateValve - 2;

        public const int PvpEnemyWave = 1;

        public const int PveBuildingWave = 1;

        /// <summary>
        /// 防守阵型拉动距离
        /// </summary>
        public const float DefenseDrag = 5;
        public const float navMeshAngleSpeed = 1200;
        public const float navMeshSpeed = 1200;

        public const float TOO_FAR_DISRATIO = 0.618f;

        public const int MaxLegionCount = 5;

        public const int IMBA_DEF_ARMY = 999999;
        public const int IMBA_DEF_HERO = 99999999;

        public const float CHANGE_KNOCK_FORWARD_DIS = 5;

        public const string ROLE_MOVE_LAYER = "Default";

        ~BattleTeamCommonDef()
        {
        }
    }
}
