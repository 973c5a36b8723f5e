/*
 * Knight brain with no members; all behavior comes from BrainSoldierBase.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainKnight : BrainSoldierBase
    {
        public BrainKnight()
        {
        }
    }
}
