/*
 * Two parameterless callbacks: the first is passed to IBattleTeam.Tactic2 and the second to
 * BeginPrepareSoldier.
 */
namespace Welvavex.Logic.CoDef
{
	public delegate void NotifyUIBarrageEndCB();

	public delegate void PrepareSoldierEndCB ();
}
