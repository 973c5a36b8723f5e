/*
 * Hero archer brain with no members; unlike BrainArcher, it registers no kill callback and keeps
 * BrainSoldierBase's chains.
 */
using UnityEngine;
using Welvavex.Base.Util;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.BattleTeam;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainHeroArcher : BrainSoldierBase
    {
        public BrainHeroArcher()
        {
        }
    }
}
