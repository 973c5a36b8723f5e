/*
 * Carries the target data of a role command and lets a list of such parameters be searched by
 * team. A BrainCmdParameter bundles the targeted actor, position, team, legion, damage figure and
 * attack type, and BrainCmdParamList is a plain List of them that adds a team lookup. The lookup
 * compares object identity, so two distinct team objects with equal contents are never treated as
 * the same entry.
 */
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Brain
{

    // 角色指令参数结构
    public class BrainCmdParameter
    {
        private BattleTeam.Imple.Team targetParamTeam = null;		// 嵌套指令所针对 Team

        public ITargetActor targetActor = null;             // 指令所针对的目标
        public Vector3 targetPos = new Vector3();           // 指令所针对的目标位置

        public int roleType;

        private BattleTeam.Legion targetLegion = null;
        public BattleTeam.Imple.Team TargetParamTeam             //Team
        {
            get { return targetParamTeam; }
            set { targetParamTeam = value; }
        }
        public BattleTeam.Legion TargetLegion                    //Legion
        {
            get { return targetLegion; }
            set { targetLegion = value; }
        }

        /// <summary>
        /// Starts at -1 until a caller assigns a value.
        /// </summary>
        public float targetDamage = -1f;				// 指令所针对的目标的血的信息
        public Role.CoDef.EAttackType attackType;

        // getter for targetActor
        public ITargetActor GetTargetActor()
        {
            return this.targetActor;
        }
    }

    // 角色指令参数列表结构
    public class BrainCmdParamList : List<BrainCmdParameter>
    {
        /// <summary>
        /// Returns the index of the first entry whose TargetParamTeam is this exact instance, or -1
        /// when none is; passing null finds the first entry with no team set.
        /// </summary>
        public int IndexOf(BattleTeam.Imple.Team _team)
        {
            for (int i = 0; i < this.Count; ++i)
            {
                BrainCmdParameter temp = this[i];
                if (object.ReferenceEquals(temp.TargetParamTeam, _team))
                {
                    return i;
                }
            }
            return -1;
        }
    }

    public class TargetSortCompare : System.Collections.IComparer
    {
        public int Compare(object obj1, object obj2)
        {
            Role.Imple.Actor s1 = (Role.Imple.Actor)obj1;
            Role.Imple.Actor s2 = (Role.Imple.Actor)obj2;
            return -1;
        }
    }
}
