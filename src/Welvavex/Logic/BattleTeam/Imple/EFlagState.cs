/*
 * Declares two team-event delegates, one of which hands over the new target Legion. It also
 * declares the flag state enums: EFlagState for a team flag's stage and EFlagActionState for its
 * action.
 */
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Player;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Skill;
using Welvavex.Logic.UData;
using Welvavex.Logic.Formation.Mgr;

namespace Welvavex.Logic.BattleTeam.Imple
{
    public delegate void NotifyTeamDie();

    public delegate void NotifyTeamOnAttack(Legion newTargetLegion);

    //!< Team标志状态
    public enum EFlagState
    {
        eNone,
        eRunnable,  //!< 编成状态
        eRunning,   //!< 未战斗状态
        eMoving,	//!< 移动中
        eStop		//!< 战斗状态
    }

    //!< Team标志行动状态
    public enum EFlagActionState
    {
        eNone,
        eOffense,
        eDefense,
        eRaid,
        /// <summary>
        /// stand is an alias of eNone, 0.
        /// </summary>
        stand = eNone,
    }
}
