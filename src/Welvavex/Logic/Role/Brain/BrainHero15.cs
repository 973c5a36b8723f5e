/*
 * Hero brain with no members; behavior is BrainSoldierBase's, reached through BrainCH_C7.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainHero15 : BrainCH_C7
    {
        public BrainHero15()
        {
        }
    }
}
