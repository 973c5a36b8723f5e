/*
 * Creates a new SkillMachine for a side; each call returns a separate, unshared instance with
 * empty lists in the power-off state.
 */
using UnityEngine;

using Welvavex.Logic.CoDef;
using Welvavex.Logic.UData;
using Welvavex.Logic.Skill;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.BattleTeam
{
    public class SkillMachineFactory
    {
        public static SkillMachine CreateNewSKillMachine(EPlayerSide side)
        {
            return new SkillMachine(side);
        }
    }
}
