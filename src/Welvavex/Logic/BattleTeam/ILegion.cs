/*
 * Declares what a legion exposes to battle code. This covers its ids, whether it is alive, its
 * kind and side, its own and target legions and its teams. It also covers its flag and UI button
 * objects, and queries for the nearest legions, the maximum by property and the actors within an
 * attack scope.
 */
using System.Collections;
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Skill;
using UnityEngine;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.BattleTeam
{
    public enum LegionProperty
    { 
        eNone,
        eAttack,
        eHealth,
    }

    public interface ILegion
    {
        int GetLegiondId();
        int GetHeroRoleId();
        int GetMemberRoleId();
        bool IsAlive();
        ETeamType GetLegionKind();
        ILegion GetOurLegion();
        ILegion GetTargetLegion();
        Team[] GetOurTeams();
        TeamBase GetHeroTeam();
        GameObject GetFlagGameObject();
        TeamBase GetMemberTeam();
        List<Legion> GetTargetLegionList();
        List<Legion> GetOurLegionList();
        SortedList GetNearstLegionList();
        /// <summary>
        /// Returns an array of dictionaries keyed by LegionProperty, each mapping a property to an
        /// ILegion.
        /// </summary>
        Dictionary<LegionProperty, ILegion>[] GetMaxProperty();
        GameObject ActorInAttackScope(int scope, ref List<ITargetActor> list);
        EPlayerSide GetPlayerSide();
        GameObject GetLegionUIBtn();
        ITargetActor GetHeroGameObject();
        
    }
}
