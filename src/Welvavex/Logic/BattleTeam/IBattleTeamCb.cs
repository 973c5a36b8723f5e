/*
 * Holds one shared static callback slot whose delegate type takes a player side.
 */
using Welvavex.Logic.Skill;
using Welvavex.Logic.Role;
using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.BattleTeam
{
    public class IBattleTeamCb
    {
		public delegate void OnBattleEndCb(EPlayerSide side);
        public static OnBattleEndCb onBattleEndCb;
    }
}
