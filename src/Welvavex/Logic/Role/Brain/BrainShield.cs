/*
 * Shield brain with no members of its own; BrainSoldierBase supplies all behavior.
 */
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainShield : BrainSoldierBase
    {
        public BrainShield()
        {
        }
    }
}
