/*
 * Hero brain with no members of its own; every command and chain comes from BrainSoldierBase by
 * way of BrainCH_C7.
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainHero5 : BrainCH_C7
    {
        public BrainHero5()
        {
        }
    }
}
