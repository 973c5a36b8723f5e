/*
 * The battle phases are numbered backwards: ePrepare 3, eFighting 2, eEnd 1, eNone 0.
 */
using Welvavex.Logic.UData;

namespace Welvavex.Logic.BattleTeam.Mgr
{
    public enum EBattleState
    {
        eNone = 0,
        ePrepare = 3,
        eFighting = 2,
        eEnd = 1,
    }
}
