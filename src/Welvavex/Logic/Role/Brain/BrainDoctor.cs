/*
 * Doctor brain with no members of its own, so all command handling and chains come from
 * BrainSoldierBase.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using UnityEngine;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainDoctor : BrainSoldierBase
    {
        public BrainDoctor()
        {
        }
    }
}
