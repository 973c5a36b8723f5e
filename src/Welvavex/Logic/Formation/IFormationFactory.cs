/*
 * Hands out the formation interface by returning whatever FormationMgr.GetInstance gives back.
 */
using Welvavex.Logic.Formation.Mgr;



namespace Welvavex.Logic.Formation {
	public class IFormationFactory {
		public static IFormation GetFormationInstance()
		{
			return FormationMgr.GetInstance();
		}
	}
}
