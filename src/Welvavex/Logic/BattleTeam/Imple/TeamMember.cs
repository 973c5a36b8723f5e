/********************************************************************
	purpose:	机甲顶层类，包括机甲和建筑,将来装备的什么的属性可以往这儿放
*********************************************************************/
using Welvavex.Logic.Role.Imple;
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Logic.BattleTeam.Imple
{
    /// <summary>
    /// Shared base for flags and soldiers that wires group lists into the actor and turns positions
    /// into Move calls labelled "Move" or "Fight".
    /// </summary>
    public abstract class TeamMember : Actor
    {
        public TeamMember(Team aOurTeam, int aRoleType, EFlagType isFlag = EFlagType.eSoldier) : base(aOurTeam, aRoleType, isFlag)
        {

        }
        public  void Move2Direction(Vector3 targetDirection)
        {
            // The target is the member's formation offset plus the given direction, used as a
            // position. For example, (2,0,0) plus (0,0,3) moves toward (2,0,3).
            Move(roleCommonParam.relaPosInForm + targetDirection, "Move");
        }
        public void SetGroupInfo(Group ourGroup)
        {
            // The group must be non-null, since its lists are read directly without a check.
            SetOurBuildingTeamList(ourGroup.BuildingTeamList);
            SetOurTeamList(ourGroup.TeamList);
            SetOurLegionList(ourGroup.LegionList);
        }
        public void SetTargetGroupInfo(Group targetGroup)
        {
            SetTargetBuildingTeamList(targetGroup.BuildingTeamList);
            SetTargetTeamList(targetGroup.TeamList);
            SetTargetLegionList(targetGroup.LegionList);
        }

        public void SetGroupInfo(Group ourGroup, Group targetGroup)
        {
            SetGroupInfo(ourGroup);
            // Sets our side first and then the target side. Both groups must be non-null.
            SetTargetGroupInfo(targetGroup);
        }

        public virtual void Move2Pos(Vector3 targetPos)
        {
            // Virtual so that Flag can add stage tracking. Called through a Flag, the override
            // runs even from a TeamMember reference.
            Move(targetPos, "Move");
        }
        public void Fight(Team targetTeam)
        {
            // Always passes the "Fight" label, whatever team is given.
            Fight("Fight");
        }
    }
}
