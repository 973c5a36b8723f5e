/*
 * Soldier is a TeamMember whose constructor always passes EFlagType.eSoldier, and CreateInstance
 * simply wraps that constructor.
 */
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using UnityEngine;
using Welvavex.Base.Util;

namespace Welvavex.Logic.BattleTeam.Imple
{
    /*
     * 机甲，士兵
     */
    public class Soldier : TeamMember
    {
        public Soldier(Team aOurTeam, int aRoleType) : base(aOurTeam, aRoleType,EFlagType.eSoldier)
        {

        }

        static public Soldier CreateInstance(Team aOurTeam, int aRoleType)
        {
            return new Soldier(aOurTeam, aRoleType);
        }
    }
}
