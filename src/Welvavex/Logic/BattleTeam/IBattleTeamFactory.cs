/*
 * Hands out the BattleTeamMgr singleton as the IBattleTeam used for team and legion lookups.
 */
using Welvavex.Logic.BattleTeam.Mgr;

using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.BattleTeam
{
	public class IBattleTeamFactory
	{
		public static IBattleTeam GetInstance()
		{
			return BattleTeamMgr.GetInstance();
		}
	}
}
