/*
 * Soldier brain with no members; every BrainHero class here derives from it.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainCH_C7 : BrainSoldierBase
    {
        public BrainCH_C7()
        {
        }
    }
}
