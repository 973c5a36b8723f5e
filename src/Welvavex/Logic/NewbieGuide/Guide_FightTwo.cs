/*
 * Sets up the second fight guide by filling the Guide_FightCommon fields (text ids, the level-2
 * collider, the island_small2 path and three locked card slots) before calling Init().
 */
using Welvavex.Base.UI;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_FightTwo : Guide_FightCommon
	{		
		public Guide_FightTwo() : base((int)ENewbieGuideTask.eFight2)
		{
			textid1 = 21027;
			textid2 = 21028;
			stageColliderIdx = ENewbieColliderID.e3DCommonLevel2;
			levelPath = "SkyLayer4(isle)/map1/map01/island_small2";
			lockBtns.Add("Grid/Grid1/CardBack/background/cardPos/Green_Prefab(Clone)");
			lockBtns.Add("Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)");
			lockBtns.Add("Grid/Grid3/CardBack/background/cardPos/Blue_Prefab(Clone)");
			Init();
		}
	}
}
