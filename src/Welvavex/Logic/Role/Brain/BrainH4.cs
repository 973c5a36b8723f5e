/*
 * Soldier brain named H4 with no members of its own; all commands and chains come from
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
    public class BrainH4 : BrainSoldierBase
    {
        public BrainH4()
        {
        }
    }
}
