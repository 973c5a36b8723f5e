/*
 * Sets up the third fight guide by filling the per-stage fields of Guide_FightCommon (two text
 * ids, the level-3 collider, the island_small3 path and three locked card slots) and then calling
 * Init(). These fields and lockBtns are all set before Init() runs.
 */
using Welvavex.Base.Db;
using Welvavex.Base.UI;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.NewbieGuide
{
	public class Guide_FightThree : Guide_FightCommon
	{		
		public Guide_FightThree() : base((int)ENewbieGuideTask.eFight3)
		{
			textid1 = 21032;
			textid2 = 21033;
			stageColliderIdx = ENewbieColliderID.e3DCommonLevel3;
			levelPath = "SkyLayer4(isle)/map1/map01/island_small3";
			InitLockBtns1();
			Init();
		}

		/// <summary>
		/// Adds the card paths of grid slots 1 to 3 to the inherited lockBtns list.
		/// </summary>
		private void InitLockBtns1()
		{
			lockBtns.Add ("Grid/Grid1/CardBack/background/cardPos/Blue_Prefab(Clone)");
			lockBtns.Add ("Grid/Grid2/CardBack/background/cardPos/Green_Prefab(Clone)");
			lockBtns.Add ("Grid/Grid3/CardBack/background/cardPos/Blue_Prefab(Clone)");
		}
	}
}
