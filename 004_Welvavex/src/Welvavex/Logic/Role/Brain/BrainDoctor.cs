using Welvavex.Base.Util;
using Welvavex.Base.Event;
using Welvavex.Db;
using Welvavex.Logic.Asset;
using Welvavex.Logic.Battle;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role.Brain.Imple;
using Welvavex.Logic.Role.Brain.State;
using Welvavex.Logic.Role.Brain.State.Action;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Imple;
using UnityEngine;
using Data;

namespace Welvavex.Logic.Role.Brain
{
    /// <summary>
    /// Doctor brain. For now it uses every soldier chain from BrainSoldierBase unchanged.
    /// </summary>
    public class BrainDoctor : BrainSoldierBase
    {
        public BrainDoctor()
        {
        }
    }
}
